namespace Velviza.Frs.Database.DataCollections
{
    /// <summary>
    /// The direction of a sort; None until a collection is first sorted.
    /// </summary>
    public enum SortType
    {
        None,
        Ascending,
        Descending
    }
}
