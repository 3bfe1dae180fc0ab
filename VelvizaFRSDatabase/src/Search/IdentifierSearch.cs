using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// A search of plots by an identifier value, done by the given finder (the map database's FindPlotsByIdentifier).
    /// </summary>
    public class IdentifierSearch
    {
        private readonly Func<SearchParameters, ICollection<PlotPosition>> _finder;

        public IdentifierSearch(Func<SearchParameters, ICollection<PlotPosition>> finder)
        {
            _finder = finder;
        }

        public ICollection<PlotPosition> Search(SearchParameters parameters)
        {
            return _finder(parameters);
        }
    }
}
