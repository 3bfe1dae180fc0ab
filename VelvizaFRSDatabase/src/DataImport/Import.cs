/*
 * Builds a new map database from a plot file in two steps. First, GetImportFileInfo reads the file
 * into string rows, column headers and typed proposed traits, picks the range and row columns, and
 * sets MapInfo's size, start and increments. The caller may then change SelectedRange or
 * SelectedRow and call RecalculateMapInfo. Next, ImportRangeRow or ImportTwoDimensionalMap reads
 * the same rows again through ReadPositions and hands CreateMap a fill step that adds a plot per
 * row. Headers, _rows, the selected columns and MapInfo are shared between these calls, so
 * GetImportFileInfo must run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database.DataImport
{
    /// <summary>
    /// Makes a map database from a file: a range/row CSV (a header line, then one line per plot
    /// with its range, row, identifier and trait values) or a two-dimensional map (a text grid, one
    /// line per range, one plot label per row, empty cells for no plot). Values are read with the
    /// list separator and number formats of the current culture.
    /// </summary>
    public class Import
    {
        /// <summary>
        /// The kind of file. The Datalink calls a CSV RangeRowCsv or TABULAR_IMPORT and a
        /// two-dimensional text map RangeRowTxt or IMAGE_IMPORT.
        /// </summary>
        public enum ImportType
        {
            RangeRowCsv,
            RangeRowTxt,
            /// <summary>
            /// These aliases share the values above, so a Type set to TABULAR_IMPORT takes the
            /// RangeRowCsv branch of GetImportFileInfo.
            /// </summary>
            TABULAR_IMPORT = RangeRowCsv,
            IMAGE_IMPORT = RangeRowTxt
        }

        /// <summary>
        /// The grid import gives its three columns these names. PickColumn also prefers them,
        /// ignoring case, when choosing CSV columns.
        /// </summary>
        private const string RangeName = "Range";
        private const string RowName = "Row";
        private const string PlotName = "Plot";

        /// <summary>
        /// Read once when the object is made, so a later change of the thread culture does not
        /// affect parsing or the separator for this import.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;
        /// <summary>
        /// One array per data line, each as long as Headers. A row's index is also its index in the
        /// list ReadPositions returns.
        /// </summary>
        private List<string[]> _rows = new List<string[]>();

        public Import()
        {
            // Defaults for the proposed map. GetImportFileInfo and RecalculateMapInfo replace only
            // its size, start position and increments.
            MapInfo = new Map
                          {
                              Type = Map.MapType.Normal,
                              PlotsPerRep = 1,
                              StartingPlotIdentifier = 1,
                              MapLayoutPattern = Map.LayoutPattern.Serpentine,
                              MapPatternDirection = Map.PatternDirection.SouthEast
                          };
            Headers = new List<string>();
            TraitList = new List<Trait>();
        }

        /// <summary>
        /// Gets the proposed map: its size, start position and increments.
        /// </summary>
        public Map MapInfo { get; private set; }

        /// <summary>
        /// Gets a trait per column, typed by the values in it.
        /// </summary>
        public List<Trait> TraitList { get; private set; }

        /// <summary>
        /// Column names in file order. Trait and identifier columns are found in it by exact name.
        /// </summary>
        public List<string> Headers { get; private set; }

        public string ImportFile { get; set; }

        /// <summary>
        /// CreateMap names the map after this file and deletes the file if the import fails.
        /// </summary>
        public string MapDatabaseFilePath { get; set; }

        /// <summary>
        /// A header name. ReadPositions looks it up with an exact, case-sensitive match, and it
        /// must differ from SelectedRow.
        /// </summary>
        public string SelectedRange { get; set; }

        public string SelectedRow { get; set; }

        public ImportType Type { get; set; }

        /// <summary>
        /// Reads the file: its columns and their types, the range and row columns (those named
        /// Range and Row, else the first two whole-number columns) and the map they give.
        /// </summary>
        public void GetImportFileInfo()
        {
            // Blank and whitespace-only lines are dropped. So the header is the first line with
            // text, and a blank line in a grid does not count as a range.
            string[] lines = File.ReadAllLines(ImportFile).Where(l => l.Trim().Length > 0).ToArray();
            if (Type == ImportType.RangeRowCsv)
            {
                string separator = _culture.TextInfo.ListSeparator;
                Headers = lines.Length > 0 ? CsvText.Split(lines[0], separator) : new List<string>();
                // Headers is empty only for a file with no text, since Split gives at least one
                // field per line. A header such as a,,b fails here because of its empty middle
                // column.
                if (Headers.Count == 0 || Headers.Any(h => h.Length == 0))
                {
                    throw new TraitException("A column of the header line is empty.");
                }
                // Fit pads short lines with empty strings and drops extra fields, so any header
                // position can be used to index every row.
                _rows = lines.Skip(1).Select(l => Fit(CsvText.Split(l, separator), Headers.Count)).ToList();
                // Each column is typed from all its values; a column with no values at all is
                // Text.
                TraitList = Headers.Select((h, i) => MakeTrait(h, _rows.Select(r => r[i]))).ToList();
                List<string> wholeNumbers = TraitList.Where(t => t.Type == Trait.TraitType.Integer).Select(t => t.Name).ToList();
                // Example: integer columns Plot, Rep and Row with no Range column give range Plot
                // (the first whole-number column not named Range or Row) and row Row.
                SelectedRange = PickColumn(wholeNumbers, RangeName, null);
                SelectedRow = PickColumn(wholeNumbers, RowName, SelectedRange);
                // A null here means no whole-number column was left for range or for row.
                if (SelectedRange == null || SelectedRow == null)
                {
                    throw new InvalidRangeRowException("The file needs two columns of whole numbers for range and row.");
                }
                // Sets size, start and increments from the chosen columns, and rejects duplicate
                // positions.
                RecalculateMapInfo();
            }
            else
            {
                // A tab anywhere in the file makes tab the separator for every line; otherwise the
                // culture's list separator is used.
                string separator = lines.Any(l => l.Contains("\t")) ? "\t" : _culture.TextInfo.ListSeparator;
                List<List<string>> grid = lines.Select(l => CsvText.Split(l, separator)).ToList();
                // Lines may differ in cell count; the map is as wide as the widest line.
                int rowsWide = grid.Count == 0 ? 0 : grid.Max(l => l.Count);
                _rows = new List<string[]>();
                for (int range = 0; range < grid.Count; range++)
                {
                    for (int row = 0; row < grid[range].Count; row++)
                    {
                        // Example: a second line A,,B gives a plot labelled A at range 2 row 1 and
                        // one labelled B at range 2 row 3, with no plot for the empty middle cell.
                        // Split trims cells, so a cell of spaces also has no plot.
                        if (grid[range][row].Length > 0)
                        {
                            // Positions are written with the import culture, which ReadPositions
                            // also uses to parse them back.
                            _rows.Add(new[] {(range + 1).ToString(_culture), (row + 1).ToString(_culture), grid[range][row]});
                        }
                    }
                }
                Headers = new List<string> {RangeName, RowName, PlotName};
                // Range and Row type as Integer whenever there is at least one plot. The Plot
                // column is typed from its labels, and ImportTwoDimensionalMap reads that type
                // again.
                TraitList = Headers.Select((h, i) => MakeTrait(h, _rows.Select(r => r[i]))).ToList();
                SelectedRange = RangeName;
                SelectedRow = RowName;
                // The grid sets the map directly instead of calling RecalculateMapInfo: one range
                // per line, starting at range 1 row 1 with a step of 1.
                MapInfo.MapSize = new MapSize(grid.Count, rowsWide);
                MapInfo.StartPlotPosition = new PlotPosition(1, 1);
                MapInfo.RangeIncrement = 1;
                MapInfo.RowIncrement = 1;
            }
        }

        /// <summary>
        /// Works out the map's start position, increments and size from the selected range and
        /// row columns; columns that are not whole numbers, or two lines for one plot, raise
        /// InvalidRangeRowException.
        /// </summary>
        public void RecalculateMapInfo()
        {
            // Parses the range and row of every row with the culture. A non-integer or empty value
            // throws before MapInfo is changed.
            List<PlotPosition> positions = ReadPositions();
            if (positions.Count == 0)
            {
                throw new InvalidRangeRowException("The file has no plots.");
            }
            // Positions are grouped with PlotPosition's own equality, and the first group with
            // more than one member is reported.
            PlotPosition duplicate = positions.GroupBy(p => p).Where(g => g.Count() > 1).Select(g => g.Key).FirstOrDefault();
            if (duplicate != null)
            {
                throw new InvalidRangeRowException(string.Format("Range {0} row {1} is given more than once.", duplicate.Range, duplicate.Row));
            }
            // The smallest range and smallest row become the start even when no plot sits there.
            // Example: plots at (1,2) and (2,1) give start (1,1).
            int startRange = positions.Min(p => p.Range);
            int startRow = positions.Min(p => p.Row);
            // The increment is the greatest common divisor of all offsets from the start. Example:
            // ranges 3, 5 and 9 give offsets 0, 2 and 6, an increment of 2, and a size of (9 - 3)
            // / 2 + 1 = 4 ranges.
            int rangeIncrement = positions.Aggregate(0, (gcd, p) => Gcd(gcd, p.Range - startRange));
            int rowIncrement = positions.Aggregate(0, (gcd, p) => Gcd(gcd, p.Row - startRow));
            // Plots that all share one range or one row give a divisor of 0. In that case 1 is
            // used, so the size division below never divides by zero.
            MapInfo.RangeIncrement = rangeIncrement == 0 ? 1 : rangeIncrement;
            MapInfo.RowIncrement = rowIncrement == 0 ? 1 : rowIncrement;
            MapInfo.StartPlotPosition = new PlotPosition(startRange, startRow);
            // Every offset divides evenly by its increment, so each plot falls on a whole cell of
            // a grid this size.
            MapInfo.MapSize = new MapSize((positions.Max(p => p.Range) - startRange) / MapInfo.RangeIncrement + 1,
                                          (positions.Max(p => p.Row) - startRow) / MapInfo.RowIncrement + 1);
        }

        /// <summary>
        /// Creates the map database with the given traits and identifiers (Range and Row first,
        /// their DisplayName naming their columns) and a plot with its values for each line.
        /// </summary>
        public void ImportRangeRow(List<Trait> traits, List<Identifier> identifiers)
        {
            // Read once before the database is made, so a bad range or row throws before CreateMap
            // creates any file.
            List<PlotPosition> positions = ReadPositions();
            foreach (Trait trait in traits.Where(t => t.Length == 0))
            {
                // A trait named by its column only takes the length and precision of the values read.
                Trait proposed = TraitList.FirstOrDefault(t => t.Name == trait.Name);
                // A trait whose name is not a header keeps its zero length.
                if (proposed != null)
                {
                    trait.Length = proposed.Length;
                    trait.Precision = proposed.Precision;
                }
            }
            CreateMap(identifiers, traits, (map, identifierColumns) =>
                {
                    // -1 marks a trait with no column of its name. Such a trait is still added to
                    // the database but gets no values.
                    List<int> traitColumns = traits.Select(t => Headers.IndexOf(t.Name)).ToList();
                    // The same index picks the line in _rows and its position in positions.
                    for (int line = 0; line < _rows.Count; line++)
                    {
                        string[] values = _rows[line];
                        // A plot is marked as having data only when a trait column of its line has
                        // a value; identifier values do not count.
                        int plotId = AddPlot(map, positions[line], traitColumns.Any(c => c >= 0 && values[c].Length > 0));
                        AddIdentifierValues(map, plotId, identifiers, identifierColumns, values);
                        for (int t = 0; t < traits.Count; t++)
                        {
                            if (traitColumns[t] >= 0 && values[traitColumns[t]].Length > 0)
                            {
                                // A value not of the trait's type throws TraitException, and
                                // CreateMap then deletes the whole new file.
                                AddTraitValue(map, plotId, traits[t], values[traitColumns[t]]);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Creates the map database of a two-dimensional map: a plot for each label, with the
        /// label as its Plot identifier.
        /// </summary>
        public void ImportTwoDimensionalMap()
        {
            // TraitList[2] is the Plot column typed by GetImportFileInfo, so that call must come
            // first. CreateMap replaces this type with the database's own if Plot is an identifier
            // the database already has.
            var identifiers = new List<Identifier>
                                  {
                                      new Identifier {Name = RangeName, DisplayName = RangeName},
                                      new Identifier {Name = RowName, DisplayName = RowName},
                                      new Identifier {Name = PlotName, DisplayName = PlotName, Type = (Identifier.IdentifierType)TraitList[2].Type}
                                  };
            List<PlotPosition> positions = ReadPositions();
            CreateMap(identifiers, new List<Trait>(), (map, identifierColumns) =>
                {
                    for (int line = 0; line < _rows.Count; line++)
                    {
                        // No traits are imported, so every plot starts as New.
                        int plotId = AddPlot(map, positions[line], false);
                        AddIdentifierValues(map, plotId, identifiers, identifierColumns, _rows[line]);
                    }
                });
        }

        /// <summary>
        /// Creates the map file with its identifiers and traits, fills it in one transaction and
        /// disconnects; a failed import leaves no map file behind.
        /// </summary>
        private void CreateMap(List<Identifier> identifiers, List<Trait> traits, Action<MapDatabase, List<int>> fill)
        {
            // The map takes the database file's name without its extension.
            MapInfo.Name = Path.GetFileNameWithoutExtension(MapDatabaseFilePath);
            var map = new MapDatabase();
            // This call is outside the try, so an exception from creating the database does not
            // reach the File.Delete below.
            map.CreateDatabase(MapDatabaseFilePath, MapInfo);
            try
            {
                // All records go into one transaction, committed only after the fill step. On
                // failure the file is deleted rather than rolled back.
                map.Store.Execute("BEGIN TRANSACTION");
                // These are the identifiers the new database already holds. Their count is where
                // sort orders for added identifiers start; three defaults give new ones 4, 5 and
                // so on.
                List<Identifier> defaults = map.GetIdentifersAsList(false);
                int sortOrder = defaults.Count;
                foreach (Identifier identifier in identifiers)
                {
                    Identifier existing = defaults.FirstOrDefault(d => d.Name == identifier.Name);
                    if (string.IsNullOrEmpty(identifier.DisplayName))
                    {
                        identifier.DisplayName = identifier.Name;
                    }
                    // An identifier the database already has keeps the database's id, sort order
                    // and type, and only its other fields are written. The caller's objects are
                    // changed, and AddIdentifierValues later uses their DatabaseId.
                    if (existing != null)
                    {
                        identifier.DatabaseId = existing.DatabaseId;
                        identifier.SortOrder = existing.SortOrder;
                        identifier.Type = existing.Type;
                        map.UpdateIdentifier(identifier);
                    }
                    else
                    {
                        identifier.SortOrder = ++sortOrder;
                        map.AddIdentifierRecord(identifier);
                    }
                }
                foreach (Trait trait in traits)
                {
                    // AddTraitValue writes with trait.TraitId, so traits are added before the fill
                    // step runs.
                    map.AddTraitRecord(trait);
                }
                // Range and Row are found by the column they name, the others by their own name.
                fill(map, identifiers.Select(i => Headers.IndexOf(i.Name == RangeName || i.Name == RowName ? i.DisplayName : i.Name)).ToList());
                map.Store.Execute("COMMIT");
                map.Disconnect();
            }
            catch
            {
                map.Disconnect();
                File.Delete(MapDatabaseFilePath);
                // A throw without an operand passes on the original exception with its stack
                // trace.
                throw;
            }
        }

        private int AddPlot(MapDatabase map, PlotPosition display, bool hasData)
        {
            // The physical position comes from the map's layout and the plot's range and row. The
            // id returned by AddPlotRecord keys the plot's identifier and trait data.
            var calculator = new PlotPositionCalculator(MapInfo, null);
            var plot = new Plot(calculator.GetPlotPhysicalPosition(display), display)
                           {
                               PlotStatus = hasData ? Plot.Status.Data : Plot.Status.New
                           };
            return map.AddPlotRecord(plot);
        }

        /// <summary>
        /// Stores the identifier values of a plot; numbers and dates in the invariant form the
        /// search reads.
        /// </summary>
        private void AddIdentifierValues(MapDatabase map, int plotId, List<Identifier> identifiers, List<int> columns, string[] values)
        {
            for (int i = 0; i < identifiers.Count; i++)
            {
                // columns holds one index per identifier, in the same order. An empty cell writes
                // nothing.
                if (columns[i] >= 0 && values[columns[i]].Length > 0)
                {
                    string value = values[columns[i]];
                    double number;
                    DateTime date;
                    // Numbers are stored in invariant form: in a culture with a decimal comma, 2,5
                    // becomes 2.5. Integer identifiers are also parsed as double, so 7 stays 7. A
                    // value that does not parse is stored as written.
                    if ((identifiers[i].Type == Identifier.IdentifierType.Integer || identifiers[i].Type == Identifier.IdentifierType.Float)
                        && double.TryParse(value, NumberStyles.Float, _culture, out number))
                    {
                        value = number.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (identifiers[i].Type == Identifier.IdentifierType.Date && DateTime.TryParse(value, _culture, DateTimeStyles.None, out date))
                    {
                        // Dates are stored as a four-digit year, month and day, and any time of
                        // day is dropped.
                        value = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    }
                    // Updates first and inserts only when no row changed. So a row already present
                    // for this plot and identifier is overwritten rather than doubled.
                    if (map.Store.Execute("UPDATE IdentifierData SET Value = @p2 WHERE PlotId = @p0 AND SubPlotId = 0 AND IdentifierId = @p1",
                                          plotId, identifiers[i].DatabaseId, value) == 0)
                    {
                        map.Store.Execute("INSERT INTO IdentifierData (PlotId, SubPlotId, IdentifierId, Value) VALUES (@p0, 0, @p1, @p2)",
                                          plotId, identifiers[i].DatabaseId, value);
                    }
                }
            }
        }

        /// <summary>
        /// Stores a value as its trait's type; a value that is not of that type raises TraitException.
        /// </summary>
        private void AddTraitValue(MapDatabase map, int plotId, Trait trait, string text)
        {
            int? intValue = null;
            double? floatValue = null;
            DateTime? dateValue = null;
            string textValue = null;
            int parsedInt;
            double parsedDouble;
            DateTime parsedDate;
            // Each value is parsed with the import culture into the single column matching its
            // trait's type, and the other value columns stay NULL. A type not listed here is
            // stored as text.
            switch (trait.Type)
            {
                case Trait.TraitType.Integer:
                    // A failed parse throws, and through CreateMap the new map file is removed.
                    if (!int.TryParse(text, NumberStyles.Integer, _culture, out parsedInt))
                    {
                        throw new TraitException(string.Format("'{0}' is not a whole number for trait {1}.", text, trait.Name));
                    }
                    intValue = parsedInt;
                    break;
                case Trait.TraitType.Float:
                    if (!double.TryParse(text, NumberStyles.Float, _culture, out parsedDouble))
                    {
                        throw new TraitException(string.Format("'{0}' is not a number for trait {1}.", text, trait.Name));
                    }
                    floatValue = parsedDouble;
                    break;
                case Trait.TraitType.Date:
                    if (!DateTime.TryParse(text, _culture, DateTimeStyles.None, out parsedDate))
                    {
                        throw new TraitException(string.Format("'{0}' is not a date for trait {1}.", text, trait.Name));
                    }
                    dateValue = parsedDate;
                    break;
                default:
                    textValue = text;
                    break;
            }
            // Values are stored for sub-plot 0 with no rep, sequence number 0 and Exported 0.
            map.Store.Execute(
                "INSERT INTO TraitData (PlotId, SubPlotId, TraitId, RepId, IntValue, FloatValue, DateValue, TextValue, SequenceNumber, Exported) " +
                "VALUES (@p0, 0, @p1, NULL, @p2, @p3, @p4, @p5, 0, 0)",
                plotId, trait.TraitId, intValue, floatValue, dateValue, textValue);
        }

        private List<PlotPosition> ReadPositions()
        {
            // Exact name lookups. A missing column, or one column chosen for both, stops the
            // import with a message instead of an index error.
            int rangeColumn = Headers.IndexOf(SelectedRange);
            int rowColumn = Headers.IndexOf(SelectedRow);
            if (rangeColumn < 0 || rowColumn < 0 || rangeColumn == rowColumn)
            {
                throw new InvalidRangeRowException("Choose two different columns for range and row.");
            }
            var positions = new List<PlotPosition>();
            foreach (string[] values in _rows)
            {
                int range;
                int row;
                // Empty values fail here too, so every line needs both a range and a row.
                if (!int.TryParse(values[rangeColumn], NumberStyles.Integer, _culture, out range)
                    || !int.TryParse(values[rowColumn], NumberStyles.Integer, _culture, out row))
                {
                    throw new InvalidRangeRowException(string.Format("Columns {0} and {1} must hold whole numbers.", SelectedRange, SelectedRow));
                }
                positions.Add(new PlotPosition(range, row));
            }
            return positions;
        }

        /// <summary>
        /// Types a column: Integer when every value is a whole number, Float when every value is a
        /// number, Date when every value is a date, else Text.
        /// </summary>
        private Trait MakeTrait(string name, IEnumerable<string> column)
        {
            // Empty cells are ignored for typing. Length is the longest value's character count,
            // or 0 for an empty column.
            List<string> values = column.Where(v => v.Length > 0).ToList();
            int parsedInt;
            double parsedDouble;
            DateTime parsedDate;
            var trait = new Trait {Name = name, Type = Trait.TraitType.Text, Length = values.Count == 0 ? 0 : values.Max(v => v.Length)};
            if (values.Count == 0)
            {
                return trait;
            }
            // The checks go from narrowest to widest. For example, 12 parses as both int and
            // double and becomes Integer, while 1.5 passes only the Float check.
            if (values.All(v => int.TryParse(v, NumberStyles.Integer, _culture, out parsedInt)))
            {
                trait.Type = Trait.TraitType.Integer;
            }
            else if (values.All(v => double.TryParse(v, NumberStyles.Float, _culture, out parsedDouble)))
            {
                trait.Type = Trait.TraitType.Float;
                string decimalSeparator = _culture.NumberFormat.NumberDecimalSeparator;
                // Precision is the longest fraction. In a culture with a decimal point, 1.5 and
                // 2.25 give 1 and 2 digits, so Precision is 2.
                trait.Precision = values.Max(v => v.Contains(decimalSeparator) ? v.Length - v.IndexOf(decimalSeparator) - decimalSeparator.Length : 0);
            }
            else if (values.All(v => DateTime.TryParse(v, _culture, DateTimeStyles.None, out parsedDate)))
            {
                trait.Type = Trait.TraitType.Date;
            }
            return trait;
        }

        /// <summary>
        /// First looks for a candidate named as preferred, ignoring case, that is not already
        /// taken. Failing that, it takes the first candidate that is not taken and not named Range
        /// or Row.
        /// </summary>
        private static string PickColumn(List<string> candidates, string preferred, string taken)
        {
            return candidates.FirstOrDefault(c => string.Equals(c, preferred, StringComparison.OrdinalIgnoreCase) && c != taken)
                   ?? candidates.FirstOrDefault(c => c != taken
                                                     && !string.Equals(c, RangeName, StringComparison.OrdinalIgnoreCase)
                                                     && !string.Equals(c, RowName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Example: fields a and b with a count of 3 give a, b and an empty string.
        /// </summary>
        private static string[] Fit(List<string> fields, int count)
        {
            var values = new string[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = i < fields.Count ? fields[i] : string.Empty;
            }
            return values;
        }

        private static int Gcd(int a, int b)
        {
            // Euclid's algorithm. Math.Abs keeps the result non-negative; Gcd(0, 6) is 6 and
            // Gcd(0, 0) is 0.
            return b == 0 ? Math.Abs(a) : Gcd(b, a % b);
        }
    }
}
