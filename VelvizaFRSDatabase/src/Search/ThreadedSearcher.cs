using System;
using System.Collections.Generic;
using System.Threading;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Logger;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// Runs an identifier search on a worker thread. SearchCompleted is raised on that thread, so
    /// handlers marshal to the UI thread themselves.
    /// </summary>
    public class ThreadedSearcher
    {
        private volatile bool _canceled;
        private volatile bool _searchInProgress;

        public event EventHandler<PlotSearchCompletedEventArgs> SearchCompleted;

        public bool SearchInProgress
        {
            get { return _searchInProgress; }
        }

        public void Start(IdentifierSearch searcher, SearchParameters parameters)
        {
            _canceled = false;
            _searchInProgress = true;
            var thread = new Thread(() => Search(searcher, parameters)) {IsBackground = true, Name = "Identifier Search"};
            thread.Start();
        }

        /// <summary>
        /// Cancels the search: its result is dropped and SearchCompleted reports it as canceled.
        /// </summary>
        public void Stop()
        {
            _canceled = true;
            _searchInProgress = false;
        }

        private void Search(IdentifierSearch searcher, SearchParameters parameters)
        {
            ICollection<PlotPosition> positions = new List<PlotPosition>();
            try
            {
                if (!_canceled)
                {
                    positions = searcher.Search(parameters);
                }
            }
            catch (Exception ex)
            {
                // An exception must not end the program from the worker thread: it is logged and
                // the search reports no plots.
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            finally
            {
                bool canceled = _canceled;
                _searchInProgress = false;
                var handler = SearchCompleted;
                if (handler != null)
                {
                    handler(this, new PlotSearchCompletedEventArgs(canceled ? new List<PlotPosition>() : positions, canceled));
                }
            }
        }
    }
}
