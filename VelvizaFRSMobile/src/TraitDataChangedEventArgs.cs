/*
 * Carries a changed trait value to its handlers, which report back through UpdateSuccessful.
 */
using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile
{
    public class TraitDataChangedEventArgs : EventArgs
    {
        public TraitDataChangedEventArgs(object traitData, MapTraitTemplateInfo trait)
        {
            Trait = trait;
            TraitData = traitData;
            // A null value marks the change as a deletion.
            if (traitData == null)
            {
                Deleting = true;
            }
        }
        public MapTraitTemplateInfo Trait { get; private set; }
        public object TraitData { get; private set; }
        public bool UpdateSuccessful { get; set; }
        public bool Deleting { get; private set; }
    }
}
