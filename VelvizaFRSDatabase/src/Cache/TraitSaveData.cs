using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// A trait value to save, typed by the constructor used, with its sequence number.
    /// </summary>
    public class TraitSaveData
    {
        public TraitSaveData(int value, MapTraitTemplateInfo trait) : this((object)value, trait)
        {
        }

        public TraitSaveData(double value, MapTraitTemplateInfo trait) : this((object)value, trait)
        {
        }

        public TraitSaveData(DateTime value, MapTraitTemplateInfo trait) : this((object)value, trait)
        {
        }

        public TraitSaveData(string value, MapTraitTemplateInfo trait) : this((object)value, trait)
        {
        }

        private TraitSaveData(object value, MapTraitTemplateInfo trait)
        {
            Value = value;
            Trait = trait;
        }

        /// <summary>
        /// Gets the value: an int, a double, a DateTime or a string.
        /// </summary>
        public object Value { get; private set; }

        public MapTraitTemplateInfo Trait { get; private set; }

        public int SequenceNumber { get; set; }
    }
}
