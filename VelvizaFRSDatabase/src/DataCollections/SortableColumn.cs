namespace Velviza.Frs.Database.DataCollections
{
    /// <summary>
    /// The property a MapDataCollection is sorted by, and the direction.
    /// </summary>
    public class SortableColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SortableColumn"/> class.
        /// </summary>
        /// <param name="sortKey">The name of the item property to sort by.</param>
        /// <param name="sortType">The sort direction.</param>
        public SortableColumn(string sortKey, SortType sortType)
        {
            SortKey = sortKey;
            SortType = sortType;
        }

        public string SortKey { get; private set; }

        public SortType SortType { get; private set; }
    }
}
