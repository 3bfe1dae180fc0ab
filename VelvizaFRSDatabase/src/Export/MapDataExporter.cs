/*
 * Writes a map's trait data to a delimited file, then flags the rows it read as exported.
 * ExportMap reads TraitData joined to plot and sub-plot, groups consecutive rows that share plot,
 * sub-plot and RepId into one ExportLine keyed by trait id, and writes one line per group.
 * Identifier cells come from ReadIdentifierValues and IdentifierText, and trait cells from Format,
 * in the constructor's culture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Database.Export
{
    /// <summary>
    /// Writes the trait data of a map to &lt;directory&gt;\&lt;OutputFileName&gt;.csv: the identifiers, then
    /// one column per trait, one line per plot (or sub-plot) and repetition that has data. Written
    /// data is marked as exported.
    /// </summary>
    public class MapDataExporter
    {
        private const string CsvExtension = ".csv";

        private readonly MapDatabase _map;
        private readonly string _directory;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapDataExporter"/> class.
        /// </summary>
        /// <param name="map">The connected map database.</param>
        /// <param name="directory">The output directory.</param>
        /// <param name="fileName">The output file name without extension.</param>
        /// <param name="culture">The culture giving the list separator and the number and date formats.</param>
        public MapDataExporter(MapDatabase map, string directory, string fileName, CultureInfo culture)
        {
            _map = map;
            _directory = directory;
            _culture = culture;
            OutputFileName = fileName;
        }

        public string OutputFileName { get; set; }

        /// <summary>
        /// Path.Combine of the directory with OutputFileName plus .csv; a name already ending in
        /// .csv gets a second extension.
        /// </summary>
        public string FullOutputPath
        {
            get { return Path.Combine(_directory, OutputFileName + CsvExtension); }
        }

        /// <summary>
        /// Gets or sets the identifier columns, in order; all identifiers of the map when null.
        /// </summary>
        public ReadOnlyCollection<Identifier> IdentifiersToExport { get; set; }

        /// <summary>
        /// False reads only rows whose Exported flag is 0; true reads every row, and all of them
        /// are flagged again after writing.
        /// </summary>
        public bool IncludePreviouslyExportedData { get; set; }

        public void ExportMap()
        {
            // The check comes before any query, so an existing file is left untouched and no row
            // is flagged.
            if (File.Exists(FullOutputPath))
            {
                throw new FileExistsException("The export file already exists: " + FullOutputPath);
            }
            // A caller's list is used as given; otherwise all identifiers, sub-plot ones included,
            // sorted by SortOrder. This order fixes the identifier columns.
            IList<Identifier> identifiers = (IList<Identifier>)IdentifiersToExport
                                            ?? _map.GetIdentifersAsList(true).OrderBy(i => i.SortOrder).ToList();
            // Every trait gets a column in TraitId order, even one with no value in the exported
            // rows.
            List<Trait> traits = _map.Store.List(rs => rs.ToTraitRecord(), "SELECT * FROM Traits ORDER BY TraitId");

            var lines = new List<ExportLine>();
            // Highest TraitDataId read; the final update flags every row with an id up to it.
            int lastTraitDataId = 0;
            // The ORDER BY makes the rows of one output line adjacent, which the grouping below
            // needs. @p0 is 1 when previously exported rows are wanted.
            using (SqlCeResultSet rs = _map.Store.Query(
                "SELECT d.TraitDataId, d.PlotId, d.SubPlotId, d.RepId, d.TraitId, d.IntValue, d.FloatValue, d.DateValue, d.TextValue, " +
                "p.DisplayRange, p.DisplayRow, s.DisplayRange, s.DisplayRow FROM TraitData d JOIN Plot p ON p.PlotId = d.PlotId " +
                "LEFT JOIN SubPlot s ON s.SubPlotId = d.SubPlotId WHERE d.Exported = 0 OR @p0 = 1 " +
                "ORDER BY p.Range, p.Row, d.SubPlotId, d.RepId", IncludePreviouslyExportedData ? 1 : 0))
            {
                ExportLine line = null;
                while (rs.Read())
                {
                    lastTraitDataId = Math.Max(lastTraitDataId, rs.GetInt32(0));
                    int plotId = rs.GetInt32(1);
                    int subPlotId = rs.GetInt32(2);
                    object repId = rs.IsDBNull(3) ? null : (object)rs.GetDateTime(3);
                    // object.Equals compares the boxed RepIds by value and treats two nulls as
                    // equal. Example: plot 5, sub-plot 0, no rep, traits 1 and 3 share one line; a
                    // next row for sub-plot 2 starts another.
                    if (line == null || line.PlotId != plotId || line.SubPlotId != subPlotId || !Equals(line.RepId, repId))
                    {
                        // Positions come from the group's first row; SubDisplay stays null when
                        // the LEFT JOIN found no sub-plot.
                        line = new ExportLine
                                   {
                                       PlotId = plotId,
                                       SubPlotId = subPlotId,
                                       RepId = repId,
                                       Display = new PlotPosition(rs.GetInt32(9), rs.GetInt32(10)),
                                       SubDisplay = rs.IsDBNull(11) ? null : new PlotPosition(rs.GetInt32(11), rs.GetInt32(12))
                                   };
                        lines.Add(line);
                    }
                    // A later row for the same trait in the same group replaces the stored value.
                    line.Values[rs.GetInt32(4)] = MapPlotDataController.ReadValue(rs, 5);
                }
            }
            // Thrown before the file is created, so no empty file is left and nothing is flagged.
            if (lines.Count == 0)
            {
                throw new NoDataException("The map has no data to export.");
            }

            string separator = _culture.TextInfo.ListSeparator;
            using (var writer = new StreamWriter(FullOutputPath))
            {
                writer.WriteLine(CsvText.Join(identifiers.Select(i => i.ToString()).Concat(traits.Select(t => t.Name)), separator));
                foreach (ExportLine line in lines)
                {
                    Dictionary<int, string> identifierValues = ReadIdentifierValues(line.PlotId, line.SubPlotId);
                    // A trait with no value on this line passes null to Format, which gives an
                    // empty cell.
                    IEnumerable<string> fields = identifiers.Select(i => IdentifierText(i, line, identifierValues))
                        .Concat(traits.Select(t => Format(line.Values.ContainsKey(t.TraitId) ? line.Values[t.TraitId] : null)));
                    writer.WriteLine(CsvText.Join(fields, separator));
                }
            }
            // Runs only once the file is closed, so an exception earlier leaves every flag as it
            // was. Rows added later with higher ids stay unflagged.
            _map.Store.Execute("UPDATE TraitData SET Exported = 1 WHERE TraitDataId <= @p0", lastTraitDataId);
        }

        /// <summary>
        /// Reads the identifier values of a plot, a sub-plot's own values replacing its plot's.
        /// </summary>
        private Dictionary<int, string> ReadIdentifierValues(int plotId, int subPlotId)
        {
            // Rows with SubPlotId 0 sort first, so a sub-plot's own value for an identifier
            // overwrites its plot's. On a plot line subPlotId is 0 and both sides of IN are equal.
            var values = new Dictionary<int, string>();
            using (SqlCeResultSet rs = _map.Store.Query(
                "SELECT IdentifierId, Value FROM IdentifierData WHERE PlotId = @p0 AND SubPlotId IN (0, @p1) ORDER BY SubPlotId",
                plotId, subPlotId))
            {
                while (rs.Read())
                {
                    // A stored NULL becomes empty text yet still counts as a value, so
                    // IdentifierText does not fall back for it.
                    values[rs.GetInt32(0)] = rs.IsDBNull(1) ? string.Empty : rs.GetString(1);
                }
            }
            return values;
        }

        /// <summary>
        /// A stored value; else the display range or row for Range and Row, and the display
        /// position for a sub-plot identifier.
        /// </summary>
        private static string IdentifierText(Identifier identifier, ExportLine line, Dictionary<int, string> values)
        {
            string text;
            if (values.TryGetValue(identifier.DatabaseId, out text))
            {
                return text;
            }
            // Without a stored value, a sub-plot identifier shows the sub-plot's display position
            // as range:row, e.g. 2:1, and is empty on plot lines.
            if (identifier.Type == Identifier.IdentifierType.SubPlot)
            {
                return line.SubDisplay == null ? string.Empty : line.SubDisplay.Range + ":" + line.SubDisplay.Row;
            }
            // Only the names Range and Row fall back to the plot's display position; any other
            // identifier gives an empty cell.
            switch (identifier.Name)
            {
                case "Range":
                    return line.Display.Range.ToString();
                case "Row":
                    return line.Display.Row.ToString();
                default:
                    return string.Empty;
            }
        }

        private string Format(object value)
        {
            // Only the date part is written, in the culture's short date pattern.
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(_culture.DateTimeFormat.ShortDatePattern, _culture);
            }
            return Convert.ToString(value, _culture) ?? string.Empty;
        }

        /// <summary>
        /// One output line: its grouping key (PlotId, SubPlotId, RepId), display positions, and
        /// trait values by trait id.
        /// </summary>
        private class ExportLine
        {
            public readonly Dictionary<int, object> Values = new Dictionary<int, object>();
            public PlotPosition Display;
            public int PlotId;
            public object RepId;
            public PlotPosition SubDisplay;
            public int SubPlotId;
        }
    }
}
