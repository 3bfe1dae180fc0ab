/*
 * Event data holding the traits whose sort order changed, as a read-only list, plus a settable
 * flag for whether the update succeeded.
 */
namespace Velviza.FRS.Mobile
{
    using System;
    using System.Collections.ObjectModel;
    using Velviza.Frs.Database.Data;

    public class TraitSortOrderChangedEventArgs : EventArgs
    {
        public TraitSortOrderChangedEventArgs(params MapTraitTemplateInfo[] traits)
        {
            // Wraps the params array without copying it, so calling with no arguments gives an
            // empty list.
            this.ChangedTraits = new ReadOnlyCollection<MapTraitTemplateInfo>(traits);
        }

        public ReadOnlyCollection<MapTraitTemplateInfo> ChangedTraits { get; private set; }

        public bool UpdateSuccessful { get; set; }
    }
}
