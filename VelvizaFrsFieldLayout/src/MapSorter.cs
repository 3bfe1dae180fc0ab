using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// When clicked, a button on a MapControl should display a list of the maps loaded onto the device in order to allow the user to select a different map to display.  Clicking the button repeatedly should cause the method that populates the accompanying
    /// list to sort in different ways.
    /// </summary>
    public class MapSorter
    {
        /// <summary>Maintains the map sort order currently in use.  Set to -1 to ensure the loaded list is stored in alphabetical order.</summary>
        private int _sortIndex = -1;

        /// <summary>Sorts maps in ascending order by name.</summary>
        private const int SortNameAscending = 0;

        /// <summary>Sorts maps in descending order by name.</summary>
        private const int SortNameDescending = 1;

        /// <summary>Sorts the set of maps in ascending order by the date that they were created.</summary>
        private const int SortOldestDate = 2;

        /// <summary>Sorts the set of maps in descending order by the date that they were created.</summary>
        private const int SortNewestDate = 3;

        /// <summary>Cycles through each map sort order.</summary>
        public ReadOnlyCollection<MapInfo> DoNextSort(ReadOnlyCollection<MapInfo> maps)
        {
            // The index advances before sorting. On a fresh instance it moves from -1 to 0, so the
            // first call gives name ascending. Later calls step 1, 2, 3, then back to 0.
            UpdateSortIndex();
            return DoCurrentSort(maps);
        }

        /// <summary>Gets the currently active sort order.</summary>
        public MapSortType CurrentMapSortType
        {
            get
            {
                switch (_sortIndex)
                {
                    case SortNameAscending:
                        return MapSortType.NameAscending;

                    case SortNameDescending:
                        return MapSortType.NameDescending;

                    case SortOldestDate:
                        return MapSortType.OldestDate;

                    case SortNewestDate:
                        return MapSortType.NewestDate;

                    // Also covers -1 before any sort has run. This reports name ascending, which
                    // is what DoCurrentSort would apply at that point.
                    default:
                        return MapSortType.NameAscending;
                }
            }
        }

        /// <summary>Sorts the collection of maps in the current sort order.</summary>
        /// <param name="maps">Collection of maps to be sorted.</param>
        /// <returns>Sorted collection.</returns>
        public ReadOnlyCollection<MapInfo> DoCurrentSort(ReadOnlyCollection<MapInfo> maps)
        {
            // Calling this before DoNextSort moves the index to 0. The first DoNextSort call then
            // gives name descending rather than name ascending.
            if (_sortIndex == -1)
                UpdateSortIndex();

            // List.Sort reorders in place, so the caller's collection is copied first and never
            // reordered. A null collection throws here.
            var unsortedList = new List<MapInfo>(maps);

            switch (_sortIndex)
            {
                case SortNameAscending:
                    SortMapsByNameAscending(unsortedList);
                    break;

                case SortNameDescending:
                    SortMapsByNameDescending(unsortedList);
                    break;

                case SortOldestDate:
                    SortMapsByCreationDateAscending(unsortedList);
                    break;

                case SortNewestDate:
                    SortMapsByCreationDateDescending(unsortedList);
                    break;

                default:
                    SortMapsByNameAscending(unsortedList);
                    break;
            }

            return new ReadOnlyCollection<MapInfo>(unsortedList);
        }

        /// <summary>Updates the sort index value to the next available index in the sort order list.</summary>
        private void UpdateSortIndex()
        {
            if (_sortIndex == -1)
            {
                _sortIndex = SortNameAscending;
                return;
            }

            // Wraps after the last order, so 2 goes to 3 and 3 goes to 0.
            _sortIndex = _sortIndex == SortNewestDate ? SortNameAscending : _sortIndex + 1;
        }

        /// <summary>Sorts the supplied collection of maps based on the supplied sort order.</summary>
        /// <param name="maps">The collection of maps to be sorted.</param>
        /// <param name="mapSortType">The sort order to apply to the collection.</param>
        /// <returns>A sorted collection of maps.</returns>
        public static ReadOnlyCollection<MapInfo> SortMaps(ReadOnlyCollection<MapInfo> maps, MapSortType mapSortType)
        {
            var unsortedList = new List<MapInfo>(maps);

            // There is no default branch. An unlisted MapSortType value returns the copy in its
            // original order.
            switch (mapSortType)
            {
                case MapSortType.NameAscending:
                    SortMapsByNameAscending(unsortedList);
                    break;

                case MapSortType.NameDescending:
                    SortMapsByNameDescending(unsortedList);
                    break;

                case MapSortType.NewestDate:
                    SortMapsByCreationDateDescending(unsortedList);
                    break;

                case MapSortType.OldestDate:
                    SortMapsByCreationDateAscending(unsortedList);
                    break;
            }

            return new ReadOnlyCollection<MapInfo>(unsortedList);
        }

        /// <summary>Sorts the set of maps in ascending order by name.</summary>
        /// <param name="maps">The set of maps to be sorted.</param>
        private static void SortMapsByNameAscending(List<MapInfo> maps)
        {
            // Case is ignored, so "alpha" and "Alpha" compare equal. List.Sort is not stable, so
            // such ties may come out in either order. A null name sorts before any other name.
            maps.Sort((m1, m2) => String.Compare(m1.Name, m2.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Sorts the set of maps in descending order by name.</summary>
        /// <param name="maps">The set of maps to be sorted.</param>
        private static void SortMapsByNameDescending(List<MapInfo> maps)
        {
            // The lambda's parameter names are swapped, so each comparison is reversed and the
            // result is descending by name.
            maps.Sort((m2, m1) => String.Compare(m1.Name, m2.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Sorts the set of maps in ascending order by the date that they were created.</summary>
        /// <param name="maps">The set of maps to be sorted.</param>
        private static void SortMapsByCreationDateAscending(List<MapInfo> maps)
        {
            maps.Sort((m1, m2) => m1.CreationDate.CompareTo(m2.CreationDate));
        }

        /// <summary>Sorts the set of maps in descending order by the date that they were created.</summary>
        /// <param name="maps">The set of maps to be sorted.</param>
        private static void SortMapsByCreationDateDescending(List<MapInfo> maps)
        {
            // The swapped parameter names reverse the comparison, so the newest creation date
            // comes first.
            maps.Sort((m2, m1) => m1.CreationDate.CompareTo(m2.CreationDate));
        }
    }
}
