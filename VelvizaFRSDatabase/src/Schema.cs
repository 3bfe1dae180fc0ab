/*
 * Defines the database schema as SQL CREATE TABLE statements held in static string arrays: one set
 * for the master database and one for each map database. Nothing here runs the statements; they
 * are plain text for other code to execute. Both sets build their Traits table from the same
 * column list, so the two Traits tables always have identical columns. Within SystemTables,
 * TemplateDetails references MasterTemplates and Traits, so running the array in order creates
 * those tables before the table that refers to them.
 */
namespace Velviza.Frs.Database
{
    /// <summary>
    /// The tables of master.sdf and of a map's .sdf file.
    /// </summary>
    internal static class Schema
    {
        /// <summary>
        /// Shared by both Traits tables so their definitions cannot drift apart. TraitId is an
        /// identity column seeded at 1 with step 1, so the first inserted trait gets 1 and the next
        /// gets 2. Name is unique, so inserting a second trait with an existing name fails. Type,
        /// Length, Precision, DataSource, Repetitive and SystemTrait are NOT NULL with no default,
        /// so every insert must supply them.
        /// </summary>
        private const string TraitColumns =
            "TraitId INTEGER IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(100) NOT NULL UNIQUE, " +
            "Description NVARCHAR(255), Type INTEGER NOT NULL, Length INTEGER NOT NULL, Precision INTEGER NOT NULL, " +
            "DefaultValue NVARCHAR(255), DataSource INTEGER NOT NULL, Repetitive BIT NOT NULL, SystemTrait BIT NOT NULL";

        /// <summary>
        /// TemplateDetails is last because its REFERENCES clauses need MasterTemplates and Traits
        /// to exist first. Its composite key lets a trait appear only once per template. ON DELETE
        /// CASCADE removes detail rows when their template or trait is deleted. MapInfo is keyed on
        /// Name, so two maps cannot share a name.
        /// </summary>
        internal static readonly string[] SystemTables =
        {
            "CREATE TABLE MapInfo (Name NVARCHAR(100) PRIMARY KEY, Path NVARCHAR(255), " +
            "Description NVARCHAR(255), CreationDate DATETIME)",
            "CREATE TABLE Traits (" + TraitColumns + ")",
            "CREATE TABLE MasterTemplates (TemplateId INTEGER IDENTITY(1,1) PRIMARY KEY, " +
            "Name NVARCHAR(100) NOT NULL UNIQUE, Description NVARCHAR(255))",
            "CREATE TABLE TemplateDetails (TemplateId INTEGER NOT NULL REFERENCES MasterTemplates(TemplateId) ON DELETE CASCADE, " +
            "TraitId INTEGER NOT NULL REFERENCES Traits(TraitId) ON DELETE CASCADE, SortOrder INTEGER NOT NULL, " +
            "PRIMARY KEY (TemplateId, TraitId))"
        };

        /// <summary>
        /// These map tables declare no foreign keys, so the database does not enforce links between
        /// Plot, SubPlot, TraitData and the other tables. Plot is unique on (Range, Row), giving at
        /// most one plot per grid cell, and SubPlot is unique on (PlotId, Range, Row).
        /// TraitTemplates has no key, so duplicate rows are possible. TraitData stores values in
        /// four nullable typed columns, and Exported gets 0 unless an insert supplies a value.
        /// </summary>
        internal static readonly string[] MapTables =
        {
            "CREATE TABLE Map (Name NVARCHAR(100), Description NVARCHAR(255), Type INTEGER, RangesDeep INTEGER, " +
            "RowsWide INTEGER, StartRange INTEGER, StartRow INTEGER, RangeIncrement INTEGER, RowIncrement INTEGER, " +
            "RepIncrement INTEGER, PlotIncrement INTEGER, PlotsPerRep INTEGER, StartingPlotIdentifier INTEGER, " +
            "LayoutPattern INTEGER, PatternDirection INTEGER, ActivationCode NVARCHAR(100), RegistrationNumber NVARCHAR(100), " +
            "PlotWidth FLOAT NULL, PlotDepth FLOAT NULL, AlleyDepth FLOAT NULL, BaseLeftLatitude FLOAT NULL, " +
            "BaseLeftLongitude FLOAT NULL, BaseRightLatitude FLOAT NULL, BaseRightLongitude FLOAT NULL)",
            "CREATE TABLE Plot (PlotId INTEGER IDENTITY(1,1) PRIMARY KEY, Range INTEGER NOT NULL, Row INTEGER NOT NULL, " +
            "DisplayRange INTEGER, DisplayRow INTEGER, PlotStatus INTEGER, SubPlotInfoId INTEGER, Latitude FLOAT, " +
            "Longitude FLOAT, UNIQUE (Range, Row))",
            "CREATE TABLE SubPlot (SubPlotId INTEGER IDENTITY(1,1) PRIMARY KEY, PlotId INTEGER NOT NULL, Range INTEGER, " +
            "Row INTEGER, DisplayRange INTEGER, DisplayRow INTEGER, PlotStatus INTEGER, UNIQUE (PlotId, Range, Row))",
            "CREATE TABLE SubPlotInfo (SubPlotInfoId INTEGER IDENTITY(1,1) PRIMARY KEY, RangesDeep INTEGER, RowsWide INTEGER, " +
            "StartRange INTEGER, StartRow INTEGER, RangeIncrement INTEGER, RowIncrement INTEGER, CurrentTemplateId INTEGER)",
            "CREATE TABLE SubMap (SubMapId INTEGER IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(100) NOT NULL UNIQUE, " +
            "StartRange INTEGER, StartRow INTEGER, EndRange INTEGER, EndRow INTEGER, CurrentNavigationId INTEGER)",
            "CREATE TABLE Template (TemplateId INTEGER IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(100) NOT NULL UNIQUE, " +
            "Description NVARCHAR(255), CurrentNavigationId INTEGER, SubPlotNavId INTEGER, CurrentSubMapId INTEGER, " +
            "NextSequenceNumber INTEGER)",
            "CREATE TABLE Traits (" + TraitColumns + ")",
            "CREATE TABLE TraitTemplates (TemplateId INTEGER NOT NULL, RepId DATETIME NULL, TraitId INTEGER NOT NULL, " +
            "SortOrder INTEGER, Visible BIT, Editable BIT)",
            "CREATE TABLE Identifiers (IdentifierId INTEGER IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(100), " +
            "DisplayName NVARCHAR(100), SortOrder INTEGER, Type INTEGER)",
            "CREATE TABLE IdentifierData (PlotId INTEGER NOT NULL, SubPlotId INTEGER NOT NULL, IdentifierId INTEGER NOT NULL, " +
            "Value NVARCHAR(255), PRIMARY KEY (PlotId, SubPlotId, IdentifierId))",
            "CREATE TABLE TraitData (TraitDataId INTEGER IDENTITY(1,1) PRIMARY KEY, PlotId INTEGER NOT NULL, " +
            "SubPlotId INTEGER NOT NULL, TraitId INTEGER NOT NULL, RepId DATETIME NULL, IntValue INTEGER NULL, " +
            "FloatValue FLOAT NULL, DateValue DATETIME NULL, TextValue NVARCHAR(255) NULL, SequenceNumber INTEGER, " +
            "Exported BIT NOT NULL DEFAULT 0)",
            "CREATE TABLE NavigationData (NavigationId INTEGER IDENTITY(1,1) PRIMARY KEY, Type INTEGER, " +
            "NumberOfObservors INTEGER, StartingPlotId INTEGER, CurrentPlotId INTEGER, CurrentPrimaryObserverPlotId INTEGER, " +
            "StartingPrimaryDirection INTEGER, StartingSecondaryDirection INTEGER, CurrentPrimaryDirection INTEGER, " +
            "CurrentSecondaryDirection INTEGER, IsActive BIT)"
        };
    }
}
