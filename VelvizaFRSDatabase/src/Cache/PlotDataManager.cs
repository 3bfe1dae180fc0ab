using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Reads and writes the trait and identifier values of plots for the collection views, keeping
    /// the values of the last plots used in a cache, and gives them as display texts.
    /// </summary>
    public class PlotDataManager
    {
        private readonly ITraitDataController _traitDataController;
        private readonly IIdentifierDataController _identifierDataController;
        private readonly IPlotRecordCreator _plotRecordCreator;
        private readonly PlotPositionCalculator _calculator;
        private readonly int _cacheSize;
        private readonly Dictionary<string, LinkedListNode<PlotCacheEntry>> _cache = new Dictionary<string, LinkedListNode<PlotCacheEntry>>();
        private readonly LinkedList<PlotCacheEntry> _usage = new LinkedList<PlotCacheEntry>();
        private Dictionary<int, string> _identifierNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlotDataManager"/> class.
        /// </summary>
        /// <param name="traitDataController">The trait values.</param>
        /// <param name="identifierDataController">The identifier values.</param>
        /// <param name="plotRecordCreator">The plot records.</param>
        /// <param name="calculator">The position calculator of the map.</param>
        /// <param name="cacheSize">How many plots (or sub-plots) are kept in the cache.</param>
        public PlotDataManager(ITraitDataController traitDataController, IIdentifierDataController identifierDataController,
                               IPlotRecordCreator plotRecordCreator, PlotPositionCalculator calculator, int cacheSize)
        {
            _traitDataController = traitDataController;
            _identifierDataController = identifierDataController;
            _plotRecordCreator = plotRecordCreator;
            _calculator = calculator;
            _cacheSize = cacheSize;
        }

        /// <summary>
        /// Gets the label of a plot: its display range and row.
        /// </summary>
        public string GetPlotPositionString(PlotPosition physical)
        {
            PlotPosition display = _calculator.GetPlotDisplayPosition(physical);
            return display.Range + ":" + display.Row;
        }

        /// <summary>
        /// Gets the status of the sub-plot (or the plot at plot level); New when it has no record.
        /// </summary>
        public Plot.Status GetPlotStatus(PlotPosition plot, PlotPosition subPlot)
        {
            PlotCacheEntry entry = GetEntry(plot, subPlot);
            if (entry.SubPlot != null)
            {
                return entry.SubPlot.PlotStatus;
            }
            return entry.Plot != null ? entry.Plot.PlotStatus : Plot.Status.New;
        }

        public bool PlotHasData(PlotPosition plot, bool subPlotMode)
        {
            PlotCacheEntry entry = GetEntry(plot, PlotPosition.Empty);
            int mode = subPlotMode ? 1 : 0;
            if (entry.HasData[mode] == null)
            {
                entry.HasData[mode] = entry.Plot != null && _traitDataController.HasTraitData(entry.Plot.PlotId, subPlotMode);
            }
            return entry.HasData[mode].Value;
        }

        /// <summary>
        /// Gets the text of an identifier value. Sub-plot identifiers show the sub-plot's display
        /// position; Range and Row show the plot's display range and row unless the map stores
        /// other values for them.
        /// </summary>
        public string GetIdentifierText(IdentifierQuery query)
        {
            if (query.Type == Identifier.IdentifierType.SubPlot)
            {
                if (PlotPosition.IsNullOrEmpty(query.SubPlotPosition))
                {
                    return string.Empty;
                }
                PlotPosition subDisplay = _calculator.GetSubPlotDisplayPosition(query.SubPlotPosition);
                return subDisplay.Range + ":" + subDisplay.Row;
            }
            PlotCacheEntry entry = GetEntry(query.PlotPosition, query.SubPlotPosition);
            string text;
            if (!entry.Identifiers.TryGetValue(query.IdentifierId, out text))
            {
                text = entry.Plot != null
                           ? _identifierDataController.ReadIdentifierValue(entry.Plot.PlotId, entry.SubPlotId, query.IdentifierId)
                           : null;
                entry.Identifiers[query.IdentifierId] = text;
            }
            if (text != null)
            {
                return text;
            }
            PlotPosition display = _calculator.GetPlotDisplayPosition(query.PlotPosition);
            switch (GetIdentifierName(query.IdentifierId))
            {
                case "Range":
                    return display.Range.ToString();
                case "Row":
                    return display.Row.ToString();
                default:
                    return string.Empty;
            }
        }

        public string GetTraitText(TraitQuery query)
        {
            PlotCacheEntry entry = GetEntry(query.PlotPosition, query.SubPlotPosition);
            string key = TraitKey(query.Trait);
            object value;
            if (!entry.Values.TryGetValue(key, out value))
            {
                value = entry.Plot != null && (entry.SubPlot != null || PlotPosition.IsNullOrEmpty(query.SubPlotPosition))
                            ? _traitDataController.ReadTraitValue(entry.Plot.PlotId, entry.SubPlotId, query.Trait)
                            : null;
                entry.Values[key] = value;
            }
            return FormatValue(value, query.Trait);
        }

        /// <summary>
        /// Saves a trait value, creating the plot (and sub-plot) record on the first value, and
        /// writes the plot's row to the backup file when one is set up.
        /// </summary>
        /// <returns>The display text of the saved value.</returns>
        public string SaveTraitData(TraitQuery query, TraitSaveData data, List<Identifier> identifiers, List<MapTraitTemplateInfo> templateTraits)
        {
            PlotCacheEntry entry = GetEntry(query.PlotPosition, query.SubPlotPosition);
            if (entry.Plot == null)
            {
                // The collection screen may have made the record since the entry was cached.
                entry.Plot = _plotRecordCreator.ReadPlot(query.PlotPosition);
            }
            if (entry.Plot == null)
            {
                var plot = new Plot(query.PlotPosition, _calculator.GetPlotDisplayPosition(query.PlotPosition))
                               {
                                   PlotStatus = Plot.Status.Data
                               };
                plot.PlotId = _plotRecordCreator.AddPlot(plot);
                entry.Plot = plot;
            }
            else if (entry.Plot.PlotStatus != Plot.Status.Data)
            {
                entry.Plot.PlotStatus = Plot.Status.Data;
                _plotRecordCreator.UpdatePlot(entry.Plot);
            }
            if (entry.SubPlot == null && !PlotPosition.IsNullOrEmpty(query.SubPlotPosition))
            {
                entry.SubPlot = _plotRecordCreator.ReadSubPlot(entry.Plot.PlotId, query.SubPlotPosition);
            }
            if (entry.SubPlot == null && !PlotPosition.IsNullOrEmpty(query.SubPlotPosition))
            {
                var subPlot = new SubPlot
                                  {
                                      PlotId = entry.Plot.PlotId,
                                      SubPlotPosition = query.SubPlotPosition,
                                      DisplayPlotPosition = _calculator.GetSubPlotDisplayPosition(query.SubPlotPosition),
                                      PlotStatus = Plot.Status.Data
                                  };
                subPlot.SubPlotId = _plotRecordCreator.AddSubPlot(subPlot);
                entry.SubPlot = subPlot;
            }
            _traitDataController.SaveTraitValue(entry.Plot.PlotId, entry.SubPlotId, data);
            entry.Values[TraitKey(query.Trait)] = data.Value;
            ForgetHasData(query.PlotPosition);
            WriteBackup(query, identifiers, templateTraits);
            return FormatValue(data.Value, query.Trait);
        }

        /// <summary>
        /// Removes a trait value and writes the plot's row to the backup file when one is set up.
        /// </summary>
        /// <returns>True when a value was removed.</returns>
        public bool RemoveTraitData(TraitQuery query, List<Identifier> identifiers, List<MapTraitTemplateInfo> templateTraits)
        {
            PlotCacheEntry entry = GetEntry(query.PlotPosition, query.SubPlotPosition);
            if (entry.Plot == null || (entry.SubPlot == null && !PlotPosition.IsNullOrEmpty(query.SubPlotPosition)))
            {
                return false;
            }
            bool removed = _traitDataController.RemoveTraitValue(entry.Plot.PlotId, entry.SubPlotId, query.Trait);
            entry.Values[TraitKey(query.Trait)] = null;
            ForgetHasData(query.PlotPosition);
            if (removed)
            {
                WriteBackup(query, identifiers, templateTraits);
            }
            return removed;
        }

        private void WriteBackup(TraitQuery query, List<Identifier> identifiers, List<MapTraitTemplateInfo> templateTraits)
        {
            // CommonCollectionData (Velviza.FRS.Base) sets the backup file up (path, map name and header) when a template is chosen.
            if (string.IsNullOrEmpty(BackupLogger.LogPath) || string.IsNullOrEmpty(BackupLogger.MapName))
            {
                return;
            }
            BackUpData[] identifierData = identifiers
                .Select(i => new BackUpData(i.DisplayName, GetIdentifierText(new IdentifierQuery(query.PlotPosition, query.SubPlotPosition, i.DatabaseId, i.Type))))
                .ToArray();
            BackUpData[] traitData = templateTraits
                .Select(t => new BackUpData(t.Name, GetTraitText(new TraitQuery(query.PlotPosition, query.SubPlotPosition, t))))
                .ToArray();
            BackupLogger.WriteBackUp(identifierData, traitData, new BackUpData[0],
                                     SystemData.Instance.CurrentLanguageCulture.TextInfo.ListSeparator);
        }

        private static string FormatValue(object value, MapTraitTemplateInfo trait)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is double)
            {
                return ((double)value).ToString("F" + (trait.MapTrait != null ? trait.MapTrait.Precision : 0), CultureInfo.CurrentCulture);
            }
            if (value is DateTime)
            {
                // The list view parses dates back with this same format.
                return ((DateTime)value).ToString(SystemData.Instance.CurrentDateFormat == SystemData.DateFormat.MonthDayYear
                                                      ? "MM/dd/yyyy"
                                                      : "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static string TraitKey(MapTraitTemplateInfo trait)
        {
            return trait.TraitId + "/" + (trait.RepId.IsNull ? string.Empty : trait.RepId.Value.Ticks.ToString());
        }

        private string GetIdentifierName(int identifierId)
        {
            if (_identifierNames == null)
            {
                _identifierNames = new Dictionary<int, string>();
                foreach (Identifier identifier in _identifierDataController.GetIdentifiers())
                {
                    _identifierNames[identifier.DatabaseId] = identifier.Name;
                }
            }
            string name;
            return _identifierNames.TryGetValue(identifierId, out name) ? name : null;
        }

        private void ForgetHasData(PlotPosition plot)
        {
            LinkedListNode<PlotCacheEntry> node;
            if (_cache.TryGetValue(EntryKey(plot, PlotPosition.Empty), out node))
            {
                node.Value.HasData[0] = null;
                node.Value.HasData[1] = null;
            }
        }

        private static string EntryKey(PlotPosition plot, PlotPosition subPlot)
        {
            return PlotPosition.IsNullOrEmpty(subPlot)
                       ? plot.Range + "," + plot.Row
                       : plot.Range + "," + plot.Row + "/" + subPlot.Range + "," + subPlot.Row;
        }

        /// <summary>
        /// Gets the cache entry of a plot (or sub-plot), reading its records on a miss and dropping
        /// the least recently used entry when the cache is full.
        /// </summary>
        private PlotCacheEntry GetEntry(PlotPosition plot, PlotPosition subPlot)
        {
            string key = EntryKey(plot, subPlot);
            LinkedListNode<PlotCacheEntry> node;
            if (_cache.TryGetValue(key, out node))
            {
                _usage.Remove(node);
                _usage.AddFirst(node);
                return node.Value;
            }
            var entry = new PlotCacheEntry {Key = key, Plot = _plotRecordCreator.ReadPlot(plot)};
            if (entry.Plot != null && !PlotPosition.IsNullOrEmpty(subPlot))
            {
                entry.SubPlot = _plotRecordCreator.ReadSubPlot(entry.Plot.PlotId, subPlot);
            }
            node = _usage.AddFirst(entry);
            _cache.Add(key, node);
            if (_usage.Count > _cacheSize)
            {
                _cache.Remove(_usage.Last.Value.Key);
                _usage.RemoveLast();
            }
            return entry;
        }

        private class PlotCacheEntry
        {
            public readonly bool?[] HasData = new bool?[2];
            public readonly Dictionary<int, string> Identifiers = new Dictionary<int, string>();
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            public string Key;
            public Plot Plot;
            public SubPlot SubPlot;

            public int SubPlotId
            {
                get { return SubPlot != null ? SubPlot.SubPlotId : 0; }
            }
        }
    }
}
