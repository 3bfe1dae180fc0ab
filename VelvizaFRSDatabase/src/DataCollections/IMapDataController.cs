using System.Collections.Generic;

namespace Velviza.Frs.Database.DataCollections
{
    /// <summary>
    /// Stores the items of a MapDataCollection in the map database.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    public interface IMapDataController<T>
    {
        int Add(T item);

        void Delete(T item);

        void Update(T item);

        List<T> GetList();
    }
}
