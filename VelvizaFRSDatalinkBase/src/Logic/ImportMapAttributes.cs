/*
 * Wraps an Import object and exposes its map settings as flat properties that read and write
 * MapImporter or its MapInfo directly, so they need MapImporter to be non-null. The class also
 * keeps lists of header names the user assigns as identifiers or traits.
 * UpdateMapAttributesFromFile has the importer read the file's headers and then rebuilds the
 * header-based lists. CreateIdentifiersAndTraitsListForImport turns the name lists into Trait and
 * Identifier objects, and CreateMapFromMapAttributes runs the import. Each field's type comes from
 * DetermineTraitType, which matches a name against the importer's trait list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class ImportMapAttributes
    {
        private const string DatabaseFileExtension = ".sdf";

        private string _mapName;

        public Import MapImporter { get; set; }

        public string MapName
        {
            get { return _mapName; }
            // The value is dropped without error unless both MapImporter and MyMapsFolder are set.
            // For example, folder "C:\Maps" and name "Plot1" give the database path
            // "C:\Maps\Plot1.sdf".
            set
            {
                if (MapImporter != null && MyMapsFolder != null)
                {
                    _mapName = value;
                    MapImporter.MapDatabaseFilePath = Path.Combine(MyMapsFolder, value + DatabaseFileExtension);
                }
            }
        }


        public string MyMapsFolder { get; set; }

        public string MapDescription
        {
            get { return MapImporter.MapInfo.Description; }
            set { MapImporter.MapInfo.Description = value; }
        }

        public Import.ImportType MapType
        {
            get { return MapImporter.Type; }
            set { MapImporter.Type = value; }
        }

        public string MapSelectedRange
        {
            get { return MapImporter.SelectedRange; }
            set { MapImporter.SelectedRange = value; }
        }

        public string MapSelectedRow
        {
            get { return MapImporter.SelectedRow; }
            set { MapImporter.SelectedRow = value; }
        }

        public int MapRangesDeep
        {
            get { return MapImporter.MapInfo.MapSize.RangesDeep; }
            // MapSize is replaced as a whole, so the other dimension is read first and carried
            // over. For a 10 by 4 map, setting 12 gives new MapSize(12, 4).
            set
            {
                int rowsWide = MapImporter.MapInfo.MapSize.RowsWide;
                MapImporter.MapInfo.MapSize = new MapSize(value, rowsWide);
            }
        }

        public int MapRowsWide
        {
            get { return MapImporter.MapInfo.MapSize.RowsWide; }
            set
            {
                int rangesDeep = MapImporter.MapInfo.MapSize.RangesDeep;
                MapImporter.MapInfo.MapSize = new MapSize(rangesDeep, value);
            }
        }

        public int MapStartRange
        {
            get { return MapImporter.MapInfo.StartPlotPosition.Range; }
            // The start position is rebuilt the same way, keeping the current row when only the
            // range changes.
            set
            {
                int row = MapImporter.MapInfo.StartPlotPosition.Row;
                MapImporter.MapInfo.StartPlotPosition = new PlotPosition(value, row);
            }
        }

        public int MapStartRow
        {
            get { return MapImporter.MapInfo.StartPlotPosition.Row; }
            set
            {
                int range = MapImporter.MapInfo.StartPlotPosition.Range;
                MapImporter.MapInfo.StartPlotPosition = new PlotPosition(range, value);
            }
        }

        public int MapRowInc
        {
            get { return MapImporter.MapInfo.RowIncrement; }
            set { MapImporter.MapInfo.RowIncrement = value; }
        }

        public int MapRangeInc
        {
            get { return MapImporter.MapInfo.RangeIncrement; }
            set { MapImporter.MapInfo.RangeIncrement = value; }
        }

        public string MapImportFile
        {
            get { return MapImporter.ImportFile; }
            set { MapImporter.ImportFile = value; }
        }

        /// <summary>
        /// These lists are created in the constructor and handed out directly, so callers change
        /// them in place.
        /// </summary>
        public List<Trait> ImportTraitList;
        public List<Identifier> ImportIdentifierList;
        public List<string> TraitNameList;
        public List<string> IdentifierNameList;
        public List<string> HeaderIntItems;

        public ImportMapAttributes()
        {
            TraitNameList = new List<string>();
            IdentifierNameList = new List<string>();
            ImportIdentifierList = new List<Identifier>();
            ImportTraitList = new List<Trait>();
            HeaderIntItems = new List<string>();
            MapImporter = new Import();
        }

        /// <summary>
        /// The order matters: GetImportFileInfo fills the headers that the next two calls read.
        /// </summary>
        public void UpdateMapAttributesFromFile()
        {
            if (MapImporter != null)
            {
                MapImporter.GetImportFileInfo();
                CreateHeaderListThatAreInts();
                InitIdentifiersListFromImportHeader();
            }
        }

        /// <summary>
        /// A header goes into this list only when a trait of the same name in the importer is
        /// INTEGER. Names with no matching trait default to STRING and are left out.
        /// </summary>
        private void CreateHeaderListThatAreInts()
        {
            if (HeaderIntItems.Count > 0)
            {
                HeaderIntItems.Clear();
            }

            foreach (string header in MapImporter.Headers)
            {
                Trait.TraitType type = DetermineTraitType(header);
                if (type == Trait.TraitType.INTEGER)
                {
                    HeaderIntItems.Add(header);
                }
            }
        }

        /// <summary>
        /// Rebuilds the identifier names from scratch with every header except the selected range
        /// and row headers; TraitNameList is left unchanged.
        /// </summary>
        public void InitIdentifiersListFromImportHeader()
        {
            if (MapImporter != null)
            {
                IdentifierNameList.Clear();

                foreach (string header in MapImporter.Headers)
                {
                    if (!header.Equals(MapImporter.SelectedRange)
                        && !header.Equals(MapImporter.SelectedRow))
                    {
                        IdentifierNameList.Add(header);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the name from both lists; a name missing from either list is ignored by
        /// List.Remove.
        /// </summary>
        public void RemoveSelectedStringFromIdentifiersOrTraitsList(string range)
        {
            IdentifierNameList.Remove(range);
            TraitNameList.Remove(range);
        }

        /// <summary>
        /// Unlike InitIdentifiersListFromImportHeader, this only appends headers not already in
        /// either list, so names the user moved to TraitNameList stay there.
        /// </summary>
        public void UpdateIdentifiersListFromImportHeader()
        {
            if (MapImporter != null)
            {
                foreach (string header in MapImporter.Headers)
                {
                    if (!header.Equals(MapImporter.SelectedRange)
                        && !header.Equals(MapImporter.SelectedRow)
                        && !IsHeaderNameInIdentifierOrTraitsList(header))
                    {
                        IdentifierNameList.Add(header);
                    }
                }
            }
        }

        /// <summary>
        /// A string argument fits here because string implements IEquatable&lt;string&gt;; the
        /// match is exact and case-sensitive.
        /// </summary>
        private bool IsHeaderNameInIdentifierOrTraitsList(IEquatable<string> headerName)
        {
            // check the ID list
            foreach (string idName in IdentifierNameList)
            {
                if (headerName.Equals(idName))
                {
                    return true;
                }
            }

            // check the trait list
            foreach (string traitName in TraitNameList)
            {
                if (headerName.Equals(traitName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the lists of the importMapAttributes argument, but field types are still looked up
        /// through this instance's MapImporter. Range and Row always come first, with display names
        /// taken from the selected headers, followed by one identifier per name in
        /// IdentifierNameList.
        /// </summary>
        public void CreateIdentifiersAndTraitsListForImport(ImportMapAttributes importMapAttributes)
        {
            importMapAttributes.ImportTraitList.Clear();
            foreach (string traitName in importMapAttributes.TraitNameList)
            {
                var trait = new Trait();
                trait.Type = DetermineTraitType(traitName);
                trait.Name = traitName;
                importMapAttributes.ImportTraitList.Add(trait);
            }

            importMapAttributes.ImportIdentifierList.Clear();
            var identifier = new Identifier();
            identifier.Name = "Range";
            identifier.DisplayName = importMapAttributes.MapSelectedRange;
            importMapAttributes.ImportIdentifierList.Add(identifier);

            identifier = new Identifier();
            identifier.Name = "Row";
            identifier.DisplayName = importMapAttributes.MapSelectedRow;
            importMapAttributes.ImportIdentifierList.Add(identifier);

            foreach (string identifierName in importMapAttributes.IdentifierNameList)
            {
                var id = new Identifier();
                Trait.TraitType type = DetermineTraitType(identifierName);
                // The enum cast maps by underlying numeric value, so each TraitType lands on the
                // IdentifierType with the same number.
                id.Type = (Identifier.IdentifierType)type;
                id.Name = identifierName;
                importMapAttributes.ImportIdentifierList.Add(id);
            }
        }

        /// <summary>
        /// Returns -1 if the import throws, with the exception discarded. Otherwise it returns 0,
        /// including when the map type is neither tabular nor image and nothing is imported.
        /// </summary>
        public int CreateMapFromMapAttributes(ImportMapAttributes importMapAttributes)
        {
            int result = 0;
            try
            {
                if (importMapAttributes.MapType == Import.ImportType.TABULAR_IMPORT)
                {
                    importMapAttributes.MapImporter.ImportRangeRow(
                        importMapAttributes.ImportTraitList,
                        importMapAttributes.ImportIdentifierList);
                    result = 0;
                }
                if (importMapAttributes.MapType == Import.ImportType.IMAGE_IMPORT)
                {
                    importMapAttributes.MapImporter.ImportTwoDimensionalMap();
                    result = 0;
                }
            }
            catch (Exception)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// The first trait whose name matches exactly decides the type; a name with no match is
        /// treated as STRING.
        /// </summary>
        private Trait.TraitType DetermineTraitType(string traitName)
        {
            for (int i = 0; i < MapImporter.TraitList.Count; i++)
            {
                if (MapImporter.TraitList[i].Name.Equals(traitName))
                {
                    return MapImporter.TraitList[i].Type;
                }
            }

            return Trait.TraitType.STRING;
        }
    }
}
