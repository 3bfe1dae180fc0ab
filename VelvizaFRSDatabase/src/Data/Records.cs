using System.Data.SqlTypes;
using Velviza.FRS.Database.DataCollections;

namespace Velviza.Frs.Database.Data
{
    /// <summary>
    /// One entry of the system database's map catalogue.
    /// </summary>
    public class MapInfo : IListable
    {
        public MapInfo()
        {
            Name = string.Empty;
            Path = string.Empty;
            Description = string.Empty;
            CreationDate = SqlDateTime.Null;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Path { get; set; }

        public SqlDateTime CreationDate { get; set; }

        public bool IsChecked { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A plot of a map: physical and display position, status and GPS point.
    /// </summary>
    public class Plot
    {
        /// <summary>
        /// Plot state. Default is New and FillerPlot is a plot that takes no data.
        /// </summary>
        public enum Status
        {
            New,
            Data,
            Unvisited,
            NonActive,
            FillerPlot,
            Default = New
        }

        public Plot()
            : this(PlotPosition.Empty, PlotPosition.Empty)
        {
        }

        public Plot(PlotPosition plotPosition, PlotPosition displayPlotPosition)
        {
            PlotPosition = plotPosition;
            DisplayPlotPosition = displayPlotPosition;
        }

        public int PlotId { get; set; }

        public PlotPosition PlotPosition { get; set; }

        public PlotPosition DisplayPlotPosition { get; set; }

        public Status PlotStatus { get; set; }

        public int SubPlotInfoId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    /// <summary>
    /// A sub-plot inside a plot.
    /// </summary>
    public class SubPlot
    {
        public SubPlot()
        {
            SubPlotPosition = PlotPosition.Empty;
            DisplayPlotPosition = PlotPosition.Empty;
        }

        public int SubPlotId { get; set; }

        public int PlotId { get; set; }

        public PlotPosition SubPlotPosition { get; set; }

        public PlotPosition DisplayPlotPosition { get; set; }

        public Plot.Status PlotStatus { get; set; }
    }

    /// <summary>
    /// The sub-plot layout of a map.
    /// </summary>
    public class SubPlotInfo
    {
        public SubPlotInfo()
        {
            MapSize = new MapSize(1, 1);
            StartPlotPosition = new PlotPosition(1, 1);
            RangeIncrement = 1;
            RowIncrement = 1;
        }

        public int SubPlotInfoId { get; set; }

        public MapSize MapSize { get; set; }

        public PlotPosition StartPlotPosition { get; set; }

        public int RangeIncrement { get; set; }

        public int RowIncrement { get; set; }

        public int CurrentTemplateId { get; set; }
    }

    /// <summary>
    /// A rectangular part of a map with its own navigation. IsDirty tells whether it was edited
    /// since it was read or saved, and ResetData takes the edits back.
    /// </summary>
    public class SubMap
    {
        private string _cleanName;
        private PlotPosition _cleanStart;
        private PlotPosition _cleanEnd;
        private int _cleanNavigationId;

        public SubMap(PlotPosition startPlotPosition, PlotPosition endPlotPosition)
        {
            Name = string.Empty;
            StartPlotPosition = startPlotPosition;
            EndPlotPosition = endPlotPosition;
            MarkClean();
        }

        public int DatabaseId { get; internal set; }

        public string Name { get; set; }

        public PlotPosition StartPlotPosition { get; set; }

        public PlotPosition EndPlotPosition { get; set; }

        public int CurrentNavigationId { get; set; }

        public bool IsDirty
        {
            get
            {
                return Name != _cleanName || !Equals(StartPlotPosition, _cleanStart)
                    || !Equals(EndPlotPosition, _cleanEnd) || CurrentNavigationId != _cleanNavigationId;
            }
        }

        public void ResetData()
        {
            Name = _cleanName;
            StartPlotPosition = _cleanStart;
            EndPlotPosition = _cleanEnd;
            CurrentNavigationId = _cleanNavigationId;
        }

        internal void MarkClean()
        {
            _cleanName = Name;
            _cleanStart = StartPlotPosition;
            _cleanEnd = EndPlotPosition;
            _cleanNavigationId = CurrentNavigationId;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A template of a map database.
    /// </summary>
    public class Template
    {
        public Template()
        {
            Name = string.Empty;
            Description = string.Empty;
        }

        public int TemplateId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int CurrentNavigationId { get; set; }

        public int SubPlotNavId { get; set; }

        public int CurrentSubMapId { get; set; }

        public int NextSequenceNumber { get; set; }
    }

    /// <summary>
    /// A template of the system database.
    /// </summary>
    public class MasterTemplates
    {
        public MasterTemplates()
        {
            Name = string.Empty;
            Description = string.Empty;
        }

        public int TemplateId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Links a master trait to a master template.
    /// </summary>
    public class TemplateDetails
    {
        public int TemplateId { get; set; }

        public int TraitId { get; set; }

        public int SortOrder { get; set; }
    }

    /// <summary>
    /// A master trait with its place in a master template.
    /// </summary>
    public class SystemTraitTemplateInfo
    {
        public SystemTraitTemplateInfo(TemplateDetails details, Trait trait)
        {
            Details = details;
            Trait = trait;
            InTemplate = details != null;
        }

        public TemplateDetails Details { get; private set; }

        public Trait Trait { get; private set; }

        public bool InTemplate { get; set; }

        public int TraitId
        {
            get { return Trait.TraitId; }
        }

        public string Name
        {
            get { return Trait.Name; }
        }

        public int SortOrder
        {
            get { return Details == null ? 0 : Details.SortOrder; }
            set
            {
                if (Details == null)
                {
                    Details = new TemplateDetails { TraitId = Trait.TraitId };
                }
                Details.SortOrder = value;
            }
        }
    }

    /// <summary>
    /// A trait: what is measured per plot. Master traits and map traits have the same shape.
    /// </summary>
    public class Trait
    {
        /// <summary>
        /// The data type of a trait. The callers' several spellings of one type are one value.
        /// </summary>
        public enum TraitType
        {
            Integer,
            Float,
            Date,
            Text,
            INTEGER = Integer,
            Int = Integer,
            DECIMAL = Float,
            DateTime = Date,
            DATE = Date,
            String = Text,
            STRING = Text,
            ALPHA = Text,
            Character = Text
        }

        /// <summary>
        /// Where a trait's values come from.
        /// </summary>
        public enum TraitDataSource
        {
            Keyboard,
            GPS,
            HMMoisture,
            HMRs232,
            HMTestWeight,
            HMWeight
        }

        public Trait()
        {
            Name = string.Empty;
            Description = string.Empty;
            DefaultValue = string.Empty;
        }

        public int TraitId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public TraitType Type { get; set; }

        public int Length { get; set; }

        public int Precision { get; set; }

        public object DefaultValue { get; set; }

        public TraitDataSource DataSource { get; set; }

        public bool Repetitive { get; set; }

        public bool SystemTrait { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Links a map trait to a map template; a repetition of a trait is told apart by its RepId.
    /// </summary>
    public class TraitTemplates
    {
        public TraitTemplates()
        {
            RepId = SqlDateTime.Null;
            Visible = true;
            Editable = true;
        }

        public int TemplateId { get; set; }

        public SqlDateTime RepId { get; set; }

        public int TraitId { get; set; }

        public int SortOrder { get; set; }

        public bool Visible { get; set; }

        public bool Editable { get; set; }
    }

    /// <summary>
    /// A map trait with its link to a template.
    /// </summary>
    public class MapTraitTemplateInfo
    {
        public MapTraitTemplateInfo(TraitTemplates mapTraitTemplate, Trait mapTrait)
        {
            MapTraitTemplate = mapTraitTemplate ?? new TraitTemplates { TraitId = mapTrait.TraitId };
            MapTrait = mapTrait;
            InTemplate = mapTraitTemplate != null;
        }

        public TraitTemplates MapTraitTemplate { get; private set; }

        public Trait MapTrait { get; private set; }

        public bool InTemplate { get; set; }

        public int TraitId
        {
            get { return MapTrait.TraitId; }
        }

        public string Name
        {
            get { return MapTrait.Name; }
        }

        public Trait.TraitType TraitType
        {
            get { return MapTrait.Type; }
        }

        public bool IsRepetitive
        {
            get { return MapTrait.Repetitive; }
        }

        public SqlDateTime RepId
        {
            get { return MapTraitTemplate.RepId; }
        }

        public int TemplateId
        {
            get { return MapTraitTemplate.TemplateId; }
            set { MapTraitTemplate.TemplateId = value; }
        }

        public int SortOrder
        {
            get { return MapTraitTemplate.SortOrder; }
            set { MapTraitTemplate.SortOrder = value; }
        }

        public bool Visible
        {
            get { return MapTraitTemplate.Visible; }
            set { MapTraitTemplate.Visible = value; }
        }
    }

    /// <summary>
    /// A label column of the plots (Range, Row, plot id, sub-plot ...).
    /// </summary>
    public class Identifier : Velviza.Frs.Database.Search.ISearchable, IListable
    {
        /// <summary>
        /// The kind of values an identifier holds; the data types have the values of Trait.TraitType.
        /// </summary>
        public enum IdentifierType
        {
            Integer,
            Float,
            Date,
            Text,
            SubPlot
        }

        public Identifier()
        {
            Name = string.Empty;
            DisplayName = string.Empty;
            Type = IdentifierType.Text;
        }

        public int DatabaseId { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public int SortOrder { get; set; }

        public IdentifierType Type { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// The type of the identifier's values, as a search key is read.
        /// </summary>
        public System.Type DataType
        {
            get
            {
                switch (Type)
                {
                    case IdentifierType.Integer:
                    case IdentifierType.SubPlot:
                        return typeof(int);
                    case IdentifierType.Float:
                        return typeof(double);
                    case IdentifierType.Date:
                        return typeof(System.DateTime);
                    default:
                        return typeof(string);
                }
            }
        }

        /// <summary>
        /// Every identifier with values of its own can be searched; sub-plot numbers cannot.
        /// </summary>
        public bool IsSearchable
        {
            get { return Type != IdentifierType.SubPlot; }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Name : DisplayName;
        }
    }

    /// <summary>
    /// The value of one identifier for one plot or sub-plot (SubPlotId 0 for the plot itself).
    /// </summary>
    public class IdentifierData
    {
        public int PlotId { get; set; }

        public int SubPlotId { get; set; }

        public int IdentifierId { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// The state of a navigation over the plots.
    /// </summary>
    public class NavigationData
    {
        public int NavigationId { get; set; }

        public NavigationPattern Type { get; set; }

        public int NumberOfObservors { get; set; }

        public int StartingPlotId { get; set; }

        public int CurrentPlotId { get; set; }

        public int CurrentPrimaryObserverPlotId { get; set; }

        public Direction StartingPrimaryDirection { get; set; }

        public Direction StartingSecondaryDirection { get; set; }

        public Direction CurrentPrimaryDirection { get; set; }

        public Direction CurrentSecondaryDirection { get; set; }

        public bool IsActive { get; set; }
    }
}
