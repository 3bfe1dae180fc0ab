/*
 * Declares four sort orders: name ascending or descending, and oldest or newest date.
 */
namespace Velviza.Frs.FieldLayout
{
    public enum MapSortType
    {
        NameAscending = 0,
        NameDescending = 1,
        OldestDate = 2,
        NewestDate = 3
    }
}
