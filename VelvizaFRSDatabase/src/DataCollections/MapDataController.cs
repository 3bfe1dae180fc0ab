/*
 * Adapts four delegates, given at construction, to IMapDataController<T>. Add, Delete, Update and
 * GetList each forward straight to their delegate and hand back its result, so the controller
 * keeps no records or state beyond the delegates.
 */
using System;
using System.Collections.Generic;

namespace Velviza.Frs.Database.DataCollections
{
    /// <summary>
    /// An <see cref="IMapDataController{T}"/> made of the map database's add, delete, update and list methods.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    public class MapDataController<T> : IMapDataController<T>
    {
        private readonly Func<T, int> _add;
        private readonly Action<T> _delete;
        private readonly Action<T> _update;
        private readonly Func<List<T>> _list;

        /// <summary>
        /// No argument is checked here, so a null delegate fails only when its method is called.
        /// </summary>
        public MapDataController(Func<T, int> add, Action<T> delete, Action<T> update, Func<List<T>> list)
        {
            _add = add;
            _delete = delete;
            _update = update;
            _list = list;
        }

        public int Add(T item)
        {
            return _add(item);
        }

        public void Delete(T item)
        {
            _delete(item);
        }

        public void Update(T item)
        {
            _update(item);
        }

        public List<T> GetList()
        {
            return _list();
        }
    }
}
