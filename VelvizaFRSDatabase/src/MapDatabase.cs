/*
 * Reads and writes the tables of one map file through a single SqlCeStore, turning rows into
 * record objects and back. Each statement is SQL text with positional parameters @p0, @p1 and so
 * on, filled from the values passed in order, so a value list must match its placeholders. The
 * select constants fix column orders that the To... converters read by ordinal, so a column added
 * to one must go at the same position in the other. Lookups go through First, which yields null
 * when no row matches, while ReadSubMapRecord uses the store's Single. Removing a plot or a trait
 * deletes the dependent rows before the parent row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.Globalization;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database.Search;

namespace Velviza.Frs.Database
{
    /// <summary>
    /// One map's database (&lt;MapName&gt;.sdf): the map record, plots and sub-plots, sub-maps,
    /// templates, map traits and their template links, identifiers, navigation data and trait data.
    /// </summary>
    public partial class MapDatabase
    {
        /// <summary>
        /// Ten Traits columns at ordinals 0 to 9, with t aliasing Traits. ReadTraits, both template
        /// queries and GetAllTraitsAsList all start with it, so the trait part of every result has
        /// the same ordinals.
        /// </summary>
        private const string TraitSelect = "SELECT t.TraitId, t.Name, t.Description, t.Type, t.Length, t.Precision, " +
                                           "t.DefaultValue, t.DataSource, t.Repetitive, t.SystemTrait";

        /// <summary>
        /// Appended to TraitSelect, so the link columns take ordinals 10 to 15: 10 TemplateId, 11
        /// RepId, 12 TraitId, 13 SortOrder, 14 Visible, 15 Editable. The leading comma joins it to
        /// the trait columns; l aliases TraitTemplates.
        /// </summary>
        private const string LinkColumns = ", l.TemplateId, l.RepId, l.TraitId, l.SortOrder, l.Visible, l.Editable";

        /// <summary>
        /// Ordinals read by ToPlot: 0 PlotId, 1 and 2 physical range and row, 3 and 4 display range
        /// and row, 5 status, 6 SubPlotInfoId, 7 and 8 latitude and longitude.
        /// </summary>
        private const string PlotSelect = "SELECT PlotId, Range, Row, DisplayRange, DisplayRow, PlotStatus, SubPlotInfoId, " +
                                          "Latitude, Longitude FROM Plot";

        /// <summary>
        /// Ordinals read by ToSubPlot, the same pattern as PlotSelect with the parent PlotId at 1.
        /// </summary>
        private const string SubPlotSelect = "SELECT SubPlotId, PlotId, Range, Row, DisplayRange, DisplayRow, PlotStatus FROM SubPlot";

        /// <summary>
        /// Ordinals read by ToSubMap: start position at 2 and 3, end position at 4 and 5,
        /// navigation id at 6.
        /// </summary>
        private const string SubMapSelect = "SELECT SubMapId, Name, StartRange, StartRow, EndRange, EndRow, CurrentNavigationId FROM SubMap";

        /// <summary>
        /// Column order read by ToTemplate; both ReadTemplateRecord overloads only add a WHERE
        /// clause.
        /// </summary>
        private const string TemplateSelect = "SELECT TemplateId, Name, Description, CurrentNavigationId, SubPlotNavId, " +
                                              "CurrentSubMapId, NextSequenceNumber FROM Template";

        /// <summary>
        /// Columns read by GetIdentifersAsList, which adds its own WHERE and ORDER BY.
        /// </summary>
        private const string IdentifierSelect = "SELECT IdentifierId, Name, DisplayName, SortOrder, Type FROM Identifiers";

        /// <summary>
        /// Eleven columns read by ReadNavigationDataRecord, with IsActive last at ordinal 10.
        /// </summary>
        private const string NavigationSelect = "SELECT NavigationId, Type, NumberOfObservors, StartingPlotId, CurrentPlotId, " +
                                                "CurrentPrimaryObserverPlotId, StartingPrimaryDirection, StartingSecondaryDirection, " +
                                                "CurrentPrimaryDirection, CurrentSecondaryDirection, IsActive FROM NavigationData";

        private const string RepIdMatches = "(l.RepId = @p2 OR (l.RepId IS NULL AND @p2 IS NULL))";

        /// <summary>
        /// The one store behind every method; Connect, Disconnect and CreateDatabase change which
        /// file it works on.
        /// </summary>
        private readonly SqlCeStore _store = new SqlCeStore();

        internal SqlCeConnection Connection
        {
            get { return _store.Connection; }
        }

        /// <summary>
        /// Open to the assembly so code such as MapDataExporter can run its own queries on the same
        /// connection.
        /// </summary>
        internal SqlCeStore Store
        {
            get { return _store; }
        }

        /// <summary>
        /// A command on the connected map whose parameters @p0, @p1 ... take the values in order.
        /// </summary>
        internal SqlCeCommand Command(string sql, params object[] values)
        {
            return _store.Command(sql, values);
        }

        /// <summary>
        /// The extension of map files, with its dot.
        /// </summary>
        public string MapExtension
        {
            // FrsDatabase.DeleteMap appends this to a map name to build the default file path.
            get { return ".sdf"; }
        }

        /// <summary>
        /// The path of the connected map file.
        /// </summary>
        public string DatabasePath
        {
            get { return _store.DatabasePath; }
        }

        public bool IsConnected
        {
            get { return _store.IsConnected; }
        }

        /// <summary>
        /// True when the connected map was made by an older version of the layer.
        /// </summary>
        public bool IsOlderDatabase
        {
            get { return _store.IsOlderDatabase; }
        }

        /// <summary>
        /// Connects a map file; a missing file raises DatabaseFileNotFoundException.
        /// </summary>
        public void Connect(string sdfPath)
        {
            _store.Connect(sdfPath);
        }

        public void Disconnect()
        {
            _store.Disconnect();
        }

        /// <summary>
        /// Creates a map file with its Map record and the Range and Row identifiers, and leaves it connected.
        /// </summary>
        public void CreateDatabase(string path, Map map)
        {
            // Creates the file with the map tables; the inserts below rely on the store being
            // connected to it afterwards.
            _store.Create(path, Schema.MapTables);
            // UpdateMap has no WHERE clause and changes every Map row, so exactly one row is
            // inserted first and then filled with the remaining fields.
            _store.Execute("INSERT INTO Map (Name) VALUES (@p0)", map.Name);
            UpdateMap(map);
            // Range and Row are matched by these names in MapDataExporter.IdentifierText and in
            // FindPlotsByIdentifier, both of which fall back to display positions for them.
            AddIdentifierRecord(new Identifier { Name = "Range", DisplayName = "Range", SortOrder = 1, Type = Identifier.IdentifierType.Integer });
            AddIdentifierRecord(new Identifier { Name = "Row", DisplayName = "Row", SortOrder = 2, Type = Identifier.IdentifierType.Integer });
        }

        #region Map record

        /// <summary>
        /// The map record; null when the file holds none.
        /// </summary>
        public Map ReadMapRecord()
        {
            using (SqlCeResultSet rs = _store.Query(
                "SELECT Name, Description, Type, RangesDeep, RowsWide, StartRange, StartRow, RangeIncrement, RowIncrement, " +
                "RepIncrement, PlotIncrement, PlotsPerRep, StartingPlotIdentifier, LayoutPattern, PatternDirection, " +
                "ActivationCode, RegistrationNumber, PlotWidth, PlotDepth, AlleyDepth, BaseLeftLatitude, BaseLeftLongitude, " +
                "BaseRightLatitude, BaseRightLongitude FROM Map"))
            {
                // Only the first Map row is read; an empty table gives null rather than an
                // exception.
                if (!rs.Read())
                {
                    return null;
                }
                // Text turns NULL descriptions and codes into empty strings, while sizes and
                // coordinates are read as SqlDouble, so a NULL column becomes SqlDouble.Null.
                return new Map
                           {
                               Name = rs.GetString(0),
                               Description = Text(rs, 1),
                               Type = (Map.MapType)rs.GetInt32(2),
                               MapSize = new MapSize(rs.GetInt32(3), rs.GetInt32(4)),
                               StartPlotPosition = new PlotPosition(rs.GetInt32(5), rs.GetInt32(6)),
                               RangeIncrement = rs.GetInt32(7),
                               RowIncrement = rs.GetInt32(8),
                               RepIncrement = rs.GetInt32(9),
                               PlotIncrement = rs.GetInt32(10),
                               PlotsPerRep = rs.GetInt32(11),
                               StartingPlotIdentifier = rs.GetInt32(12),
                               MapLayoutPattern = (Map.LayoutPattern)rs.GetInt32(13),
                               MapPatternDirection = (Map.PatternDirection)rs.GetInt32(14),
                               ActivationCode = Text(rs, 15),
                               RegistrationNumber = Text(rs, 16),
                               PlotWidth = rs.GetSqlDouble(17),
                               PlotDepth = rs.GetSqlDouble(18),
                               AlleyDepth = rs.GetSqlDouble(19),
                               BaseLeftLatitude = rs.GetSqlDouble(20),
                               BaseLeftLongitude = rs.GetSqlDouble(21),
                               BaseRightLatitude = rs.GetSqlDouble(22),
                               BaseRightLongitude = rs.GetSqlDouble(23)
                           };
            }
        }

        public void UpdateMap(Map map)
        {
            // A map without a start position is stored as starting at range 1, row 1; MapSize has
            // no such default and must be set.
            PlotPosition start = map.StartPlotPosition ?? new PlotPosition(1, 1);
            // With no WHERE clause, every row of the Map table receives these values.
            _store.ExecuteExisting("Map record",
                "UPDATE Map SET Name = @p0, Description = @p1, Type = @p2, RangesDeep = @p3, RowsWide = @p4, StartRange = @p5, " +
                "StartRow = @p6, RangeIncrement = @p7, RowIncrement = @p8, RepIncrement = @p9, PlotIncrement = @p10, " +
                "PlotsPerRep = @p11, StartingPlotIdentifier = @p12, LayoutPattern = @p13, PatternDirection = @p14, " +
                "ActivationCode = @p15, RegistrationNumber = @p16, PlotWidth = @p17, PlotDepth = @p18, AlleyDepth = @p19, " +
                "BaseLeftLatitude = @p20, BaseLeftLongitude = @p21, BaseRightLatitude = @p22, BaseRightLongitude = @p23",
                map.Name, map.Description, map.Type, map.MapSize.RangesDeep, map.MapSize.RowsWide, start.Range, start.Row,
                map.RangeIncrement, map.RowIncrement, map.RepIncrement, map.PlotIncrement, map.PlotsPerRep,
                map.StartingPlotIdentifier, map.MapLayoutPattern, map.MapPatternDirection, map.ActivationCode,
                map.RegistrationNumber, map.PlotWidth, map.PlotDepth, map.AlleyDepth, map.BaseLeftLatitude,
                map.BaseLeftLongitude, map.BaseRightLatitude, map.BaseRightLongitude);
        }

        /// <summary>
        /// The activation code and registration number the map was made under.
        /// </summary>
        public void GetActivationAndRegistration(out string activationCode, out string registrationId)
        {
            Map map = ReadMapRecord();
            // Unlike ReadMapRecord, a missing Map row is an error here.
            if (map == null)
            {
                throw new RecordNotFoundException("Map record was not found.");
            }
            // NULL columns arrive here as empty strings through ReadMapRecord.
            activationCode = map.ActivationCode;
            registrationId = map.RegistrationNumber;
        }

        #endregion

        #region Plots and sub-plots

        /// <summary>
        /// Adds a plot, sets its new id on it and returns the id.
        /// </summary>
        public int AddPlotRecord(Plot plot)
        {
            // Without a separate display position, the physical one is also stored as the display
            // position; PlotPosition itself must be set.
            PlotPosition display = plot.DisplayPlotPosition ?? plot.PlotPosition;
            // The id returned by the insert is written back onto the passed plot before it is
            // returned.
            plot.PlotId = _store.Insert(
                "INSERT INTO Plot (Range, Row, DisplayRange, DisplayRow, PlotStatus, SubPlotInfoId, Latitude, Longitude) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                plot.PlotPosition.Range, plot.PlotPosition.Row, display.Range, display.Row, plot.PlotStatus,
                plot.SubPlotInfoId, plot.Latitude, plot.Longitude);
            return plot.PlotId;
        }

        /// <summary>
        /// The plot at a physical position; null when it has no record.
        /// </summary>
        public Plot ReadPlotRecord(int range, int row)
        {
            // If several rows share a position, only the first one returned is used.
            return First(ToPlot, PlotSelect + " WHERE Range = @p0 AND Row = @p1", range, row);
        }

        /// <summary>
        /// The plot with an id; null when there is none.
        /// </summary>
        public Plot ReadPlotRecord(int plotId)
        {
            return First(ToPlot, PlotSelect + " WHERE PlotId = @p0", plotId);
        }

        public void UpdatePlot(Plot plot)
        {
            // Same fallback as AddPlotRecord, so updating a plot whose DisplayPlotPosition is null
            // overwrites any stored display position with the physical one.
            PlotPosition display = plot.DisplayPlotPosition ?? plot.PlotPosition;
            _store.ExecuteExisting("Plot " + plot.PlotId,
                "UPDATE Plot SET Range = @p0, Row = @p1, DisplayRange = @p2, DisplayRow = @p3, PlotStatus = @p4, " +
                "SubPlotInfoId = @p5, Latitude = @p6, Longitude = @p7 WHERE PlotId = @p8",
                plot.PlotPosition.Range, plot.PlotPosition.Row, display.Range, display.Row, plot.PlotStatus,
                plot.SubPlotInfoId, plot.Latitude, plot.Longitude, plot.PlotId);
        }

        /// <summary>
        /// Removes a plot with its sub-plots and their data.
        /// </summary>
        public void DeletePlot(Plot plot)
        {
            // Both data deletes match on PlotId alone, so rows of any SubPlotId under this plot go
            // too. They and the SubPlot rows are removed before the Plot row itself.
            _store.Execute("DELETE FROM TraitData WHERE PlotId = @p0", plot.PlotId);
            _store.Execute("DELETE FROM IdentifierData WHERE PlotId = @p0", plot.PlotId);
            _store.Execute("DELETE FROM SubPlot WHERE PlotId = @p0", plot.PlotId);
            _store.ExecuteExisting("Plot " + plot.PlotId, "DELETE FROM Plot WHERE PlotId = @p0", plot.PlotId);
        }

        /// <summary>
        /// The positions of the filler plots.
        /// </summary>
        public List<PlotPosition> GetFillerPlotPositions()
        {
            // The status goes in as a parameter; positions come back sorted by range, then row.
            return _store.List(rs => new PlotPosition(rs.GetInt32(0), rs.GetInt32(1)),
                               "SELECT Range, Row FROM Plot WHERE PlotStatus = @p0 ORDER BY Range, Row", Plot.Status.FillerPlot);
        }

        /// <summary>
        /// The positions of all plot records.
        /// </summary>
        public List<PlotPosition> GetPositionsOfPlotRecords()
        {
            return _store.List(rs => new PlotPosition(rs.GetInt32(0), rs.GetInt32(1)), "SELECT Range, Row FROM Plot ORDER BY Range, Row");
        }

        private static Plot ToPlot(SqlCeResultSet rs)
        {
            // The physical position comes from ordinals 1 and 2 and the display position from 3
            // and 4, matching PlotSelect.
            return new Plot(new PlotPosition(rs.GetInt32(1), rs.GetInt32(2)), new PlotPosition(rs.GetInt32(3), rs.GetInt32(4)))
                       {
                           PlotId = rs.GetInt32(0),
                           PlotStatus = (Plot.Status)rs.GetInt32(5),
                           SubPlotInfoId = rs.GetInt32(6),
                           Latitude = rs.GetDouble(7),
                           Longitude = rs.GetDouble(8)
                       };
        }

        /// <summary>
        /// Adds a sub-plot, sets its new id on it and returns the id.
        /// </summary>
        public int AddSubPlotRecord(SubPlot subPlot)
        {
            // Same display fallback as for plots.
            PlotPosition display = subPlot.DisplayPlotPosition ?? subPlot.SubPlotPosition;
            subPlot.SubPlotId = _store.Insert(
                "INSERT INTO SubPlot (PlotId, Range, Row, DisplayRange, DisplayRow, PlotStatus) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                subPlot.PlotId, subPlot.SubPlotPosition.Range, subPlot.SubPlotPosition.Row, display.Range, display.Row,
                subPlot.PlotStatus);
            return subPlot.SubPlotId;
        }

        /// <summary>
        /// The sub-plot of a plot at a position; null when it has no record.
        /// </summary>
        public SubPlot ReadSubPlotRecord(int plotId, int range, int row)
        {
            // Range and row here are the sub-plot's position inside plot plotId, so the same
            // position can occur once per plot.
            return First(ToSubPlot, SubPlotSelect + " WHERE PlotId = @p0 AND Range = @p1 AND Row = @p2", plotId, range, row);
        }

        /// <summary>
        /// The sub-plot with an id; null when there is none.
        /// </summary>
        public SubPlot ReadSubPlotRecord(int subPlotId)
        {
            return First(ToSubPlot, SubPlotSelect + " WHERE SubPlotId = @p0", subPlotId);
        }

        private static SubPlot ToSubPlot(SqlCeResultSet rs)
        {
            return new SubPlot
                       {
                           SubPlotId = rs.GetInt32(0),
                           PlotId = rs.GetInt32(1),
                           SubPlotPosition = new PlotPosition(rs.GetInt32(2), rs.GetInt32(3)),
                           DisplayPlotPosition = new PlotPosition(rs.GetInt32(4), rs.GetInt32(5)),
                           PlotStatus = (Plot.Status)rs.GetInt32(6)
                       };
        }

        /// <summary>
        /// Stores the new id on the object; unlike the other Add methods it returns nothing.
        /// </summary>
        public void AddSubPlotInfoRecord(SubPlotInfo subPlotInfo)
        {
            subPlotInfo.SubPlotInfoId = _store.Insert(
                "INSERT INTO SubPlotInfo (RangesDeep, RowsWide, StartRange, StartRow, RangeIncrement, RowIncrement, " +
                "CurrentTemplateId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                subPlotInfo.MapSize.RangesDeep, subPlotInfo.MapSize.RowsWide, subPlotInfo.StartPlotPosition.Range,
                subPlotInfo.StartPlotPosition.Row, subPlotInfo.RangeIncrement, subPlotInfo.RowIncrement,
                subPlotInfo.CurrentTemplateId);
        }

        /// <summary>
        /// The sub-plot layout with an id; null when there is none.
        /// </summary>
        public SubPlotInfo ReadSubPlotInfoRecord(int subPlotInfoId)
        {
            // The selected column order matches the ordinals read by the converter above it.
            return First(rs => new SubPlotInfo
                                   {
                                       SubPlotInfoId = rs.GetInt32(0),
                                       MapSize = new MapSize(rs.GetInt32(1), rs.GetInt32(2)),
                                       StartPlotPosition = new PlotPosition(rs.GetInt32(3), rs.GetInt32(4)),
                                       RangeIncrement = rs.GetInt32(5),
                                       RowIncrement = rs.GetInt32(6),
                                       CurrentTemplateId = rs.GetInt32(7)
                                   },
                         "SELECT SubPlotInfoId, RangesDeep, RowsWide, StartRange, StartRow, RangeIncrement, RowIncrement, " +
                         "CurrentTemplateId FROM SubPlotInfo WHERE SubPlotInfoId = @p0", subPlotInfoId);
        }

        public void UpdateSubPlotInfo(SubPlotInfo subPlotInfo)
        {
            _store.ExecuteExisting("Sub-plot info " + subPlotInfo.SubPlotInfoId,
                "UPDATE SubPlotInfo SET RangesDeep = @p0, RowsWide = @p1, StartRange = @p2, StartRow = @p3, " +
                "RangeIncrement = @p4, RowIncrement = @p5, CurrentTemplateId = @p6 WHERE SubPlotInfoId = @p7",
                subPlotInfo.MapSize.RangesDeep, subPlotInfo.MapSize.RowsWide, subPlotInfo.StartPlotPosition.Range,
                subPlotInfo.StartPlotPosition.Row, subPlotInfo.RangeIncrement, subPlotInfo.RowIncrement,
                subPlotInfo.CurrentTemplateId, subPlotInfo.SubPlotInfoId);
        }

        #endregion

        #region Sub-maps

        /// <summary>
        /// Adds a sub-map, sets its new id on it and returns the id; a taken name raises DuplicateRecordException.
        /// </summary>
        public int AddSubMapRecord(SubMap subMap)
        {
            // The new id goes into DatabaseId. MarkClean runs only after the insert succeeds, so a
            // failed insert leaves the object unmarked.
            subMap.DatabaseId = _store.Insert(
                "INSERT INTO SubMap (Name, StartRange, StartRow, EndRange, EndRow, CurrentNavigationId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                subMap.Name, subMap.StartPlotPosition.Range, subMap.StartPlotPosition.Row, subMap.EndPlotPosition.Range,
                subMap.EndPlotPosition.Row, subMap.CurrentNavigationId);
            subMap.MarkClean();
            return subMap.DatabaseId;
        }

        public void UpdateSubMap(SubMap subMap)
        {
            _store.ExecuteExisting("Sub-map " + subMap.DatabaseId,
                "UPDATE SubMap SET Name = @p0, StartRange = @p1, StartRow = @p2, EndRange = @p3, EndRow = @p4, " +
                "CurrentNavigationId = @p5 WHERE SubMapId = @p6",
                subMap.Name, subMap.StartPlotPosition.Range, subMap.StartPlotPosition.Row, subMap.EndPlotPosition.Range,
                subMap.EndPlotPosition.Row, subMap.CurrentNavigationId, subMap.DatabaseId);
            // Marked only after the update statement returns.
            subMap.MarkClean();
        }

        /// <summary>
        /// Removes only the SubMap row; the NavigationData row its CurrentNavigationId names stays.
        /// </summary>
        public void DeleteSubMap(SubMap subMap)
        {
            _store.ExecuteExisting("Sub-map " + subMap.DatabaseId, "DELETE FROM SubMap WHERE SubMapId = @p0", subMap.DatabaseId);
        }

        /// <summary>
        /// Sorted by name.
        /// </summary>
        public List<SubMap> GetListOfSubMaps()
        {
            return _store.List(ToSubMap, SubMapSelect + " ORDER BY Name");
        }

        /// <summary>
        /// The sub-map with an id; a missing one raises RecordNotFoundException.
        /// </summary>
        public SubMap ReadSubMapRecord(int subMapId)
        {
            return _store.Single(ToSubMap, "Sub-map " + subMapId, SubMapSelect + " WHERE SubMapId = @p0", subMapId);
        }

        private static SubMap ToSubMap(SqlCeResultSet rs)
        {
            var subMap = new SubMap(new PlotPosition(rs.GetInt32(2), rs.GetInt32(3)), new PlotPosition(rs.GetInt32(4), rs.GetInt32(5)))
                             {
                                 DatabaseId = rs.GetInt32(0),
                                 Name = rs.GetString(1),
                                 CurrentNavigationId = rs.GetInt32(6)
                             };
            // MarkClean is called after the initializer has set every field, as AddSubMapRecord
            // and UpdateSubMap call it after their statements.
            subMap.MarkClean();
            return subMap;
        }

        #endregion

        #region Templates

        /// <summary>
        /// Adds a template, sets its new id on it and returns the id.
        /// </summary>
        public int AddTemplateRecord(Template template)
        {
            // The id from the insert is written back. CopyMasterTemplateToMapDatabase adds the two
            // NavigationData rows first and passes their ids in here.
            template.TemplateId = _store.Insert(
                "INSERT INTO Template (Name, Description, CurrentNavigationId, SubPlotNavId, CurrentSubMapId, NextSequenceNumber) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                template.Name, template.Description, template.CurrentNavigationId, template.SubPlotNavId,
                template.CurrentSubMapId, template.NextSequenceNumber);
            return template.TemplateId;
        }

        /// <summary>
        /// The template of a name; null when there is none.
        /// </summary>
        public Template ReadTemplateRecord(string name)
        {
            // Name lookup that CopyMasterTemplateToMapDatabase uses to reuse a map template named
            // like the master; the first match wins.
            return First(ToTemplate, TemplateSelect + " WHERE Name = @p0", name);
        }

        /// <summary>
        /// The template with an id; null when there is none.
        /// </summary>
        public Template ReadTemplateRecord(int templateId)
        {
            return First(ToTemplate, TemplateSelect + " WHERE TemplateId = @p0", templateId);
        }

        public void UpdateTemplate(Template template)
        {
            _store.ExecuteExisting("Template " + template.TemplateId,
                "UPDATE Template SET Name = @p0, Description = @p1, CurrentNavigationId = @p2, SubPlotNavId = @p3, " +
                "CurrentSubMapId = @p4, NextSequenceNumber = @p5 WHERE TemplateId = @p6",
                template.Name, template.Description, template.CurrentNavigationId, template.SubPlotNavId,
                template.CurrentSubMapId, template.NextSequenceNumber, template.TemplateId);
        }

        private static Template ToTemplate(SqlCeResultSet rs)
        {
            // Ordinals follow TemplateSelect; only Description passes through Text, so a NULL
            // description reads as empty.
            return new Template
                       {
                           TemplateId = rs.GetInt32(0),
                           Name = rs.GetString(1),
                           Description = Text(rs, 2),
                           CurrentNavigationId = rs.GetInt32(3),
                           SubPlotNavId = rs.GetInt32(4),
                           CurrentSubMapId = rs.GetInt32(5),
                           NextSequenceNumber = rs.GetInt32(6)
                       };
        }

        #endregion

        #region Traits and their template links

        /// <summary>
        /// Adds a map trait and sets its new id on it.
        /// </summary>
        public void AddTraitRecord(Trait trait)
        {
            // Uses the system database's insert, run against this map's store, so map traits are
            // written by the same code as master traits.
            trait.TraitId = SystemDatabase.InsertTrait(_store, trait);
        }

        public void UpdateTrait(Trait trait)
        {
            // The same shared statement as for master traits, run on this map's store.
            SystemDatabase.UpdateTrait(_store, trait);
        }

        /// <summary>
        /// Removes a map trait with its template links and its data.
        /// </summary>
        public void DeleteTrait(Trait trait)
        {
            // Links and values go before the Traits row, so no template link or data row is left
            // with a deleted trait id.
            _store.Execute("DELETE FROM TraitTemplates WHERE TraitId = @p0", trait.TraitId);
            _store.Execute("DELETE FROM TraitData WHERE TraitId = @p0", trait.TraitId);
            _store.ExecuteExisting("Trait " + trait.TraitId, "DELETE FROM Traits WHERE TraitId = @p0", trait.TraitId);
        }

        /// <summary>
        /// Links a trait to a template; a repetitive trait's link without a RepId is stamped with the time now.
        /// </summary>
        public void AddTraitTemplateRecord(TraitTemplates link)
        {
            // A link that already has a RepId keeps it; only an unset one may be stamped.
            if (link.RepId.IsNull)
            {
                object repetitive = _store.Scalar("SELECT Repetitive FROM Traits WHERE TraitId = @p0", link.TraitId);
                // A non-repetitive trait keeps a null RepId.
                if (repetitive != null && Convert.ToBoolean(repetitive))
                {
                    // The stamp is written into the caller's link object, so after the call it
                    // carries the RepId stored with the row. Each repetition of a repetitive trait
                    // is its own link, told apart by this value.
                    link.RepId = new SqlDateTime(DateTime.Now);
                }
            }
            _store.Execute("INSERT INTO TraitTemplates (TemplateId, RepId, TraitId, SortOrder, Visible, Editable) " +
                           "VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                           link.TemplateId, link.RepId, link.TraitId, link.SortOrder, link.Visible, link.Editable);
        }

        public void UpdateTraitTemplate(TraitTemplates link)
        {
            // Only SortOrder, Visible and Editable change; TemplateId, TraitId and RepId identify
            // the row and cannot be changed here. Values bind as @p0 TemplateId, @p1 TraitId, @p2
            // RepId, and @p3 to @p5 the new fields.
            _store.ExecuteExisting("Trait " + link.TraitId + " of template " + link.TemplateId,
                "UPDATE TraitTemplates SET SortOrder = @p3, Visible = @p4, Editable = @p5 " +
                "WHERE TemplateId = @p0 AND TraitId = @p1 AND " + RepIdMatches.Replace("l.", string.Empty),
                link.TemplateId, link.TraitId, link.RepId, link.SortOrder, link.Visible, link.Editable);
        }

        public void DeleteTraitTemplate(TraitTemplates link)
        {
            // Removes the link only; the trait and its TraitData rows stay.
            _store.ExecuteExisting("Trait " + link.TraitId + " of template " + link.TemplateId,
                "DELETE FROM TraitTemplates WHERE TemplateId = @p0 AND TraitId = @p1 AND " + RepIdMatches.Replace("l.", string.Empty),
                link.TemplateId, link.TraitId, link.RepId);
        }

        public void UpdateTraitTemplateSortOrder(int templateId, int traitId, SqlDateTime repId, int sortOrder)
        {
            // repId goes third for RepIdMatches, and sortOrder fourth as @p3.
            _store.ExecuteExisting("Trait " + traitId + " of template " + templateId,
                "UPDATE TraitTemplates SET SortOrder = @p3 WHERE TemplateId = @p0 AND TraitId = @p1 AND " +
                RepIdMatches.Replace("l.", string.Empty),
                templateId, traitId, repId, sortOrder);
        }

        /// <summary>
        /// All map traits by name, as a result set of the Traits columns (ordinal 0 the trait id).
        /// </summary>
        public SqlCeResultSet ReadTraits()
        {
            // The caller owns the open result set and must dispose it, as
            // CopyMasterTemplateToMapDatabase does with using.
            return _store.Query(TraitSelect + " FROM Traits t ORDER BY t.Name");
        }

        /// <summary>
        /// The traits of a template in their sort order: the Traits columns, then the link's
        /// (ordinal 10 the template id, 11 the rep id); null when there is no such template.
        /// </summary>
        public SqlCeResultSet ReadTraitsInTemplate(int templateId)
        {
            // Checked first so that an unknown template gives null; GetAllTraitsInTemplateAsList
            // has no such check and gives an empty list instead.
            if (ReadTemplateRecord(templateId) == null)
            {
                return null;
            }
            // Links with equal SortOrder, such as repetitions of one trait, are ordered by their
            // RepId times.
            return _store.Query(TraitSelect + LinkColumns + " FROM TraitTemplates l JOIN Traits t ON t.TraitId = l.TraitId " +
                                "WHERE l.TemplateId = @p0 ORDER BY l.SortOrder, l.RepId", templateId);
        }

        /// <summary>
        /// The traits of a template in their sort order, marked as in the template.
        /// </summary>
        public List<MapTraitTemplateInfo> GetAllTraitsInTemplateAsList(int templateId)
        {
            // The same query as ReadTraitsInTemplate, converted row by row into a list.
            return _store.List(ConvertObject.ToMapTraitTemplateInfoRecord,
                               TraitSelect + LinkColumns + " FROM TraitTemplates l JOIN Traits t ON t.TraitId = l.TraitId " +
                               "WHERE l.TemplateId = @p0 ORDER BY l.SortOrder, l.RepId", templateId);
        }

        /// <summary>
        /// For a template: its traits in sort order, then the map traits outside it by name.
        /// For -1: every map trait once, and each repetition of a repetitive trait once, none
        /// marked as in a template.
        /// </summary>
        public List<MapTraitTemplateInfo> GetAllTraitsAsList(int templateId)
        {
            // Any id other than -1 is treated as a template id, even one with no Template row.
            if (templateId != -1)
            {
                List<MapTraitTemplateInfo> list = GetAllTraitsInTemplateAsList(templateId);
                // Six NULLs fill ordinals 10 to 15 so the same converter reads these rows. NOT
                // EXISTS lists a trait once, however many links it has to other templates.
                list.AddRange(_store.List(ConvertObject.ToMapTraitTemplateInfoRecord,
                    TraitSelect + ", NULL, NULL, NULL, NULL, NULL, NULL FROM Traits t WHERE NOT EXISTS " +
                    "(SELECT 1 FROM TraitTemplates l WHERE l.TraitId = t.TraitId AND l.TemplateId = @p0) ORDER BY t.Name",
                    templateId));
                return list;
            }
            // Distinct non-null (TraitId, RepId) pairs from all templates are joined on, and RepId
            // sits at ordinal 10. Example: trait A with no repetitions gives one row with a NULL
            // RepId; trait B linked with two RepIds gives two rows, even when one RepId occurs in
            // several templates.
            return _store.List(
                rs => new MapTraitTemplateInfo(new TraitTemplates { TraitId = rs.GetInt32(0), RepId = rs.GetSqlDateTime(10) },
                                               rs.ToTraitRecord()) { InTemplate = false },
                TraitSelect + ", r.RepId FROM Traits t LEFT JOIN (SELECT DISTINCT TraitId, RepId FROM TraitTemplates " +
                "WHERE RepId IS NOT NULL) r ON r.TraitId = t.TraitId ORDER BY t.Name, r.RepId");
        }

        #endregion

        #region Identifiers

        /// <summary>
        /// Adds an identifier and sets its new id on it.
        /// </summary>
        public void AddIdentifierRecord(Identifier identifier)
        {
            // The new id is written to DatabaseId.
            identifier.DatabaseId = _store.Insert(
                "INSERT INTO Identifiers (Name, DisplayName, SortOrder, Type) VALUES (@p0, @p1, @p2, @p3)",
                identifier.Name, identifier.DisplayName, identifier.SortOrder, identifier.Type);
        }

        public void UpdateIdentifier(Identifier identifier)
        {
            _store.ExecuteExisting("Identifier " + identifier.DatabaseId,
                "UPDATE Identifiers SET Name = @p0, DisplayName = @p1, SortOrder = @p2, Type = @p3 WHERE IdentifierId = @p4",
                identifier.Name, identifier.DisplayName, identifier.SortOrder, identifier.Type, identifier.DatabaseId);
        }

        /// <summary>
        /// The identifiers in their sort order; sub-plot identifiers only when asked for.
        /// </summary>
        public List<Identifier> GetIdentifersAsList(bool includeSubPlotIds)
        {
            // With includeSubPlotIds true the first test passes for every row; with false,
            // identifiers of type SubPlot are left out. Name and DisplayName read NULL as empty.
            return _store.List(rs => new Identifier
                                         {
                                             DatabaseId = rs.GetInt32(0),
                                             Name = Text(rs, 1),
                                             DisplayName = Text(rs, 2),
                                             SortOrder = rs.GetInt32(3),
                                             Type = (Identifier.IdentifierType)rs.GetInt32(4)
                                         },
                               IdentifierSelect + " WHERE @p0 = 1 OR Type <> @p1 ORDER BY SortOrder",
                               includeSubPlotIds, Identifier.IdentifierType.SubPlot);
        }

        /// <summary>
        /// The value of an identifier for a plot or sub-plot; null when none is stored.
        /// </summary>
        public IdentifierData ReadIdentifierDataRecord(int plotId, int subPlotId, int identifierId)
        {
            // SubPlotId is matched exactly, so a sub-plot without its own row gives null, not its
            // plot's value.
            return First(rs => new IdentifierData
                                   {
                                       PlotId = rs.GetInt32(0),
                                       SubPlotId = rs.GetInt32(1),
                                       IdentifierId = rs.GetInt32(2),
                                       Value = Text(rs, 3)
                                   },
                         "SELECT PlotId, SubPlotId, IdentifierId, Value FROM IdentifierData " +
                         "WHERE PlotId = @p0 AND SubPlotId = @p1 AND IdentifierId = @p2", plotId, subPlotId, identifierId);
        }

        /// <summary>
        /// The positions of the plots whose value of an identifier equals the key: numbers and
        /// dates by value, text without regard to case.
        /// </summary>
        public ICollection<PlotPosition> FindPlotsByIdentifier(SearchParameters parameters)
        {
            // found keeps the matches in order. stored records every position with any stored
            // value for the identifier, including values of its sub-plots, since the query does
            // not filter on SubPlotId.
            var found = new List<PlotPosition>();
            var stored = new HashSet<PlotPosition>();
            using (SqlCeResultSet rs = _store.Query(
                "SELECT p.Range, p.Row, d.Value FROM IdentifierData d JOIN Plot p ON p.PlotId = d.PlotId " +
                "WHERE d.IdentifierId = @p0 ORDER BY p.Range, p.Row", parameters.IdentifierId))
            {
                while (rs.Read())
                {
                    var position = new PlotPosition(rs.GetInt32(0), rs.GetInt32(1));
                    stored.Add(position);
                    // A plot and its sub-plots can give several rows at one position; the Contains
                    // check adds it only once.
                    if (!found.Contains(position) && Matches(Text(rs, 2), parameters))
                    {
                        found.Add(position);
                    }
                }
            }
            // Range and Row show the plot's display range and row where the map stores no value
            // for them (PlotDataManager.GetIdentifierText), so those plots match by their place.
            Identifier identifier = GetIdentifersAsList(false).Find(i => i.DatabaseId == parameters.IdentifierId);
            Map map = ReadMapRecord();
            // The fallback runs only when the id names the Range or Row identifier, which
            // GetIdentifersAsList(false) finds only among non-sub-plot identifiers, and only when
            // a Map record exists.
            if (identifier != null && (identifier.Name == "Range" || identifier.Name == "Row") && map != null)
            {
                var calculator = new PlotPositionCalculator(map, null);
                // Every position of the grid, 1 to RangesDeep by 1 to RowsWide, is tried whether
                // or not a Plot row exists for it.
                for (int range = 1; range <= map.MapSize.RangesDeep; range++)
                {
                    for (int row = 1; row <= map.MapSize.RowsWide; row++)
                    {
                        var position = new PlotPosition(range, row);
                        PlotPosition display = calculator.GetPlotDisplayPosition(position);
                        // The display value is formatted with the invariant culture, so Matches
                        // parses it back the same way.
                        int value = identifier.Name == "Range" ? display.Range : display.Row;
                        // Positions with a stored value were already judged by that value above
                        // and are skipped here.
                        if (!stored.Contains(position) && Matches(value.ToString(CultureInfo.InvariantCulture), parameters))
                        {
                            found.Add(position);
                        }
                    }
                }
                // Fallback matches were appended after the stored ones, so the list is sorted
                // again by range, then row. Example: searching Row for 3 finds stored (2,5) first
                // and fallback (1,3) later; after sorting, (1,3) comes first.
                found.Sort((a, b) => a.Range != b.Range ? a.Range.CompareTo(b.Range) : a.Row.CompareTo(b.Row));
            }
            return found;
        }

        private static bool Matches(string value, SearchParameters parameters)
        {
            // Integer and double keys compare as doubles. The stored text is parsed with the
            // invariant culture, so key 3 matches "3" and "3.0", while "3,0" does not parse and
            // never matches. The key is converted only after a successful parse.
            if (parameters.DataType == typeof(int) || parameters.DataType == typeof(double))
            {
                double number;
                return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                       && number == Convert.ToDouble(parameters.Key, CultureInfo.InvariantCulture);
            }
            if (parameters.DataType == typeof(DateTime))
            {
                DateTime date;
                // Dates compare by day only, so a stored time of day is ignored.
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                       && date.Date == Convert.ToDateTime(parameters.Key, CultureInfo.InvariantCulture).Date;
            }
            // Any other type compares as text, ignoring case under the current culture. A null key
            // converts to an empty string and so matches empty or NULL stored values.
            return string.Equals(value, Convert.ToString(parameters.Key, CultureInfo.InvariantCulture),
                                 StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region Navigation data

        /// <summary>
        /// Adds navigation data, sets its new id on it and returns the id.
        /// </summary>
        public int AddNavigationDataRecord(NavigationData data)
        {
            // All ten fields are inserted, and the new id comes back both on the object and as the
            // result.
            data.NavigationId = _store.Insert(
                "INSERT INTO NavigationData (Type, NumberOfObservors, StartingPlotId, CurrentPlotId, CurrentPrimaryObserverPlotId, " +
                "StartingPrimaryDirection, StartingSecondaryDirection, CurrentPrimaryDirection, CurrentSecondaryDirection, IsActive) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                data.Type, data.NumberOfObservors, data.StartingPlotId, data.CurrentPlotId, data.CurrentPrimaryObserverPlotId,
                data.StartingPrimaryDirection, data.StartingSecondaryDirection, data.CurrentPrimaryDirection,
                data.CurrentSecondaryDirection, data.IsActive);
            return data.NavigationId;
        }

        /// <summary>
        /// The navigation data with an id; null when there is none.
        /// </summary>
        public NavigationData ReadNavigationDataRecord(int navigationId)
        {
            // Integer columns are cast back to NavigationPattern and Direction. IsActive is the
            // flag CopyMasterTemplateToMapDatabase checks to report that navigation has already
            // started.
            return First(rs => new NavigationData
                                   {
                                       NavigationId = rs.GetInt32(0),
                                       Type = (NavigationPattern)rs.GetInt32(1),
                                       NumberOfObservors = rs.GetInt32(2),
                                       StartingPlotId = rs.GetInt32(3),
                                       CurrentPlotId = rs.GetInt32(4),
                                       CurrentPrimaryObserverPlotId = rs.GetInt32(5),
                                       StartingPrimaryDirection = (Direction)rs.GetInt32(6),
                                       StartingSecondaryDirection = (Direction)rs.GetInt32(7),
                                       CurrentPrimaryDirection = (Direction)rs.GetInt32(8),
                                       CurrentSecondaryDirection = (Direction)rs.GetInt32(9),
                                       IsActive = rs.GetBoolean(10)
                                   },
                         NavigationSelect + " WHERE NavigationId = @p0", navigationId);
        }

        public void UpdateNavigationData(NavigationData data)
        {
            // Overwrites every field of the row whose id is NavigationId.
            _store.ExecuteExisting("Navigation " + data.NavigationId,
                "UPDATE NavigationData SET Type = @p0, NumberOfObservors = @p1, StartingPlotId = @p2, CurrentPlotId = @p3, " +
                "CurrentPrimaryObserverPlotId = @p4, StartingPrimaryDirection = @p5, StartingSecondaryDirection = @p6, " +
                "CurrentPrimaryDirection = @p7, CurrentSecondaryDirection = @p8, IsActive = @p9 WHERE NavigationId = @p10",
                data.Type, data.NumberOfObservors, data.StartingPlotId, data.CurrentPlotId, data.CurrentPrimaryObserverPlotId,
                data.StartingPrimaryDirection, data.StartingSecondaryDirection, data.CurrentPrimaryDirection,
                data.CurrentSecondaryDirection, data.IsActive, data.NavigationId);
        }

        #endregion

        #region Trait data

        /// <summary>
        /// The number of trait values stored in the map.
        /// </summary>
        public int GetRecordCountForTraitData()
        {
            // Counts every value, exported or not.
            return Convert.ToInt32(_store.Scalar("SELECT COUNT(*) FROM TraitData"));
        }

        /// <summary>
        /// The number of values stored for one trait.
        /// </summary>
        public int GetRecordCountForTraitData(int traitId)
        {
            // Counts one trait's values across all plots, sub-plots and repetitions.
            return Convert.ToInt32(_store.Scalar("SELECT COUNT(*) FROM TraitData WHERE TraitId = @p0", traitId));
        }

        public void DeleteAllTraitDataRecords()
        {
            // Removes every value, exported or not; identifier values and plots stay.
            _store.Execute("DELETE FROM TraitData");
        }

        #endregion

        private T First<T>(Func<SqlCeResultSet, T> convert, string sql, params object[] values) where T : class
        {
            // The result set is disposed on return, so convert must copy what it needs into the
            // new object. Only the first row is read, and any further rows are ignored.
            using (SqlCeResultSet rs = _store.Query(sql, values))
            {
                // No row gives null, which is why T must be a class.
                return rs.Read() ? convert(rs) : null;
            }
        }

        private static string Text(SqlCeResultSet rs, int ordinal)
        {
            // NULL and empty text both come back as an empty string, so callers cannot tell them
            // apart.
            return rs.IsDBNull(ordinal) ? string.Empty : rs.GetString(ordinal);
        }
    }
}
