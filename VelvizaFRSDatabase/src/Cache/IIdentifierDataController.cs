using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Reads identifier values of plots and sub-plots.
    /// </summary>
    public interface IIdentifierDataController
    {
        /// <summary>
        /// Gets the stored value, or null when there is none.
        /// </summary>
        string ReadIdentifierValue(int plotId, int subPlotId, int identifierId);

        List<Identifier> GetIdentifiers();
    }
}
