/*
 * Stores trait values in the TraitData table and reads identifier values from IdentifierData
 * through the map's Store, and hands plot and sub-plot record work on to the MapDatabase. Trait
 * reads, saves and removals all match one row with the same TraitValueKey filter, so a value saved
 * for a plot, sub-plot, trait and repetition is read back and removed by the same key. Sub-plot id
 * 0 stands for plot level throughout.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// The trait values, identifier values and plot records of a map database, for PlotDataManager.
    /// A trait value is one TraitData row per plot, sub-plot, trait and repetition.
    /// </summary>
    internal class MapPlotDataController : ITraitDataController, IIdentifierDataController, IPlotRecordCreator
    {
        private const string TraitValueKey =
            "PlotId = @p0 AND SubPlotId = @p1 AND TraitId = @p2 AND (RepId = @p3 OR (RepId IS NULL AND @p3 IS NULL))";

        private readonly MapDatabase _map;

        public MapPlotDataController(MapDatabase map)
        {
            _map = map;
        }

        public object ReadTraitValue(int plotId, int subPlotId, MapTraitTemplateInfo trait)
        {
            using (SqlCeResultSet rs = _map.Store.Query(
                "SELECT IntValue, FloatValue, DateValue, TextValue FROM TraitData WHERE " + TraitValueKey,
                plotId, subPlotId, trait.TraitId, trait.RepId))
            {
                // Only the first matching row is read; no row gives null.
                return rs.Read() ? ReadValue(rs, 0) : null;
            }
        }

        /// <summary>
        /// Replaces the value; a changed value counts as not exported yet.
        /// </summary>
        public void SaveTraitValue(int plotId, int subPlotId, TraitSaveData data)
        {
            // Deleting first leaves no older row for this key beside the new one.
            _map.Store.Execute("DELETE FROM TraitData WHERE " + TraitValueKey, plotId, subPlotId, data.Trait.TraitId, data.Trait.RepId);
            // Each as-cast yields null unless Value has that type, so only the column for Value's
            // type is filled; e.g. a double 2.5 fills FloatValue alone. Exported goes back to 0.
            _map.Store.Execute(
                "INSERT INTO TraitData (PlotId, SubPlotId, TraitId, RepId, IntValue, FloatValue, DateValue, TextValue, SequenceNumber, Exported) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, 0)",
                plotId, subPlotId, data.Trait.TraitId, data.Trait.RepId,
                data.Value as int?, data.Value as double?, data.Value as DateTime?, data.Value as string, data.SequenceNumber);
        }

        public bool RemoveTraitValue(int plotId, int subPlotId, MapTraitTemplateInfo trait)
        {
            // True when at least one row was deleted.
            return _map.Store.Execute("DELETE FROM TraitData WHERE " + TraitValueKey, plotId, subPlotId, trait.TraitId, trait.RepId) > 0;
        }

        public bool HasTraitData(int plotId, bool subPlotMode)
        {
            // Sub-plot mode counts only sub-plot rows and leaves out plot-level ones; otherwise
            // only plot-level rows count.
            string subPlots = subPlotMode ? "SubPlotId <> 0" : "SubPlotId = 0";
            return Convert.ToInt32(_map.Store.Scalar("SELECT COUNT(*) FROM TraitData WHERE PlotId = @p0 AND " + subPlots, plotId)) > 0;
        }

        public string ReadIdentifierValue(int plotId, int subPlotId, int identifierId)
        {
            // A sub-plot shows its plot's value unless it has one of its own.
            object value = _map.Store.Scalar(
                "SELECT Value FROM IdentifierData WHERE PlotId = @p0 AND SubPlotId IN (0, @p1) AND IdentifierId = @p2 ORDER BY SubPlotId DESC",
                plotId, subPlotId, identifierId);
            // A missing row and a NULL column both come back as null.
            return value == null || value is DBNull ? null : Convert.ToString(value);
        }

        public List<Identifier> GetIdentifiers()
        {
            return _map.GetIdentifersAsList(true);
        }

        public Plot ReadPlot(PlotPosition physical)
        {
            return _map.ReadPlotRecord(physical.Range, physical.Row);
        }

        public int AddPlot(Plot plot)
        {
            return _map.AddPlotRecord(plot);
        }

        public void UpdatePlot(Plot plot)
        {
            _map.UpdatePlot(plot);
        }

        public SubPlot ReadSubPlot(int plotId, PlotPosition subPlot)
        {
            return _map.ReadSubPlotRecord(plotId, subPlot.Range, subPlot.Row);
        }

        public int AddSubPlot(SubPlot subPlot)
        {
            return _map.AddSubPlotRecord(subPlot);
        }

        /// <summary>
        /// Reads the typed value from four columns in the order int, float, date, text.
        /// </summary>
        internal static object ReadValue(SqlCeDataReader rs, int firstOrdinal)
        {
            // Columns are tried in order and the first non-null wins, so a row with all four NULL
            // gives null; e.g. NULL, 2.5, NULL, NULL gives the double 2.5.
            if (!rs.IsDBNull(firstOrdinal))
            {
                return rs.GetInt32(firstOrdinal);
            }
            if (!rs.IsDBNull(firstOrdinal + 1))
            {
                return rs.GetDouble(firstOrdinal + 1);
            }
            if (!rs.IsDBNull(firstOrdinal + 2))
            {
                return rs.GetDateTime(firstOrdinal + 2);
            }
            return rs.IsDBNull(firstOrdinal + 3) ? null : rs.GetString(firstOrdinal + 3);
        }
    }
}
