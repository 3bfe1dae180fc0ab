using System;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// An item that can be offered in the identifier search bar.
    /// </summary>
    public interface ISearchable
    {
        int DatabaseId { get; }

        string DisplayName { get; }

        /// <summary>
        /// Gets the type of the values: int or double (numeric key), DateTime (date key), else text.
        /// </summary>
        Type DataType { get; }

        bool IsSearchable { get; }
    }
}
