/*
 * Holds two supplement nutrient sets, each created only when first read.
 */
using System;



namespace TalbeVio.Farm
{
    /// <summary>
    /// Helper class to manage type of Supplement material as complement of dry matter
    /// </summary>
    class SupplementCompostedNutrients
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default constructor builds the CompositeNutrient on first read,
        /// through the parameterless constructor, and thread-safe initialisation is the default
        /// mode.
        /// </summary>
        private System.Lazy<Nutrients.CompositeNutrient> _supplementComposted = new Lazy<TalbeVio.Nutrients.CompositeNutrient>();
        public TalbeVio.Nutrients.CompositeNutrient SupplementComposted
        {
            get
            {
                return _supplementComposted.Value;
            }
        }

        private Nutrients.CompositeNutrient _supplementNutrientReexported = null;
        public Nutrients.CompositeNutrient SupplementNutrientReexported
        {
            get
            {
                // The field is passed by ref so InstanceOf can set it on first access; later reads
                // then see the same field.
                return Nutrients.CompositeNutrient.InstanceOf(ref _supplementNutrientReexported);
            }
        }
    }


}
