/*
 * Records supplement amounts by where the feed came from (SupplementConsumedSource) and where it
 * was eaten (SupplementDistribution). Each grouping holds components created lazily on first read
 * through Lazy<T> with the type's default constructor, so reading any property creates it and
 * later reads return the same object. SupplementComponent carries dry matter, metabolisable energy
 * and nutrients that can be accumulated with a scaling factor or copied.
 * SupplementComponentNonUtilised adds monthly breakdowns, unutilised nutrients and feed timing.
 * Callers fill these objects by mutating the returned components in place rather than assigning
 * new ones, since the grouping properties have no setters.
 */
using TalbeVio.Farm.Block;
using System;
using TalbeVio.Enterprise;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Supplements
{
    internal class SupplementConsumedSource
    {
        public SupplementComponentNonUtilised Imported
        {
            get { return _imported.Value; }
        }

        /// <summary>
        /// Lazy&lt;T&gt; with no arguments builds the value with the default constructor, once, on
        /// first access to Value.
        /// </summary>
        private Lazy<SupplementComponentNonUtilised> _imported = new Lazy<SupplementComponentNonUtilised>();

        public SupplementComponentNonUtilised FromBlocks
        {
            get { return _block.Value; }
        }

        private Lazy<SupplementComponentNonUtilised> _block = new Lazy<SupplementComponentNonUtilised>();


        public SupplementComponentNonUtilised FromStorage
        {
            get { return _storage.Value; }
        }

        private Lazy<SupplementComponentNonUtilised> _storage = new Lazy<SupplementComponentNonUtilised>();


        public SupplementComponentNonUtilised FromCropCutAndCarry
        {
            get { return _cropConsumed.Value; }
        }

        private Lazy<SupplementComponentNonUtilised> _cropConsumed = new Lazy<SupplementComponentNonUtilised>();


        public SupplementComponentNonUtilised FromLeftOvers
        {
            get { return _leftOvers.Value; }
        }

        private Lazy<SupplementComponentNonUtilised> _leftOvers = new Lazy<SupplementComponentNonUtilised>();

        public SupplementComponentNonUtilised FromBlockLeftOvers
        {
            get { return _blockleftOvers.Value; }
        }

        private Lazy<SupplementComponentNonUtilised> _blockleftOvers = new Lazy<SupplementComponentNonUtilised>();

        public SupplementComponent Drench
        {
            get { return _drench.Value; }
        }

        private Lazy<SupplementComponent> _drench = new Lazy<SupplementComponent>();

        public delegate double Addition(SupplementComponentNonUtilised item);

        /// <summary>
        /// Combines only Imported, FromBlocks and FromStorage. The crop cut-and-carry, left-over
        /// and drench components are not included. Calling it creates those three components if
        /// they did not exist.
        /// </summary>
        public double Sum(Addition add)
        {
            return add(Imported) + add(FromBlocks) + add(FromStorage);
        }

    }

    /// <summary>
    /// Groups consumed supplement by feeding location. The blocks location uses
    /// SupplementConsumedSource, while the feed pad, shed and wintering pad use
    /// SupplementConsumedStructureSource.
    /// </summary>
    internal class SupplementDistribution
    {
        public SupplementConsumedSource OnBlocks
        {
            get { return _onBlocks.Value; }
        }

        private Lazy<SupplementConsumedSource> _onBlocks = new Lazy<SupplementConsumedSource>();

        public SupplementConsumedStructureSource OnFeedPad
        {
            get { return _onFeedPad.Value; }
        }

        private Lazy<SupplementConsumedStructureSource> _onFeedPad = new Lazy<SupplementConsumedStructureSource>();



        public SupplementConsumedStructureSource InShed
        {
            get { return _inShed.Value; }
        }

        private Lazy<SupplementConsumedStructureSource> _inShed = new Lazy<SupplementConsumedStructureSource>();


        public SupplementConsumedStructureSource OnWinteringPad
        {
            get { return _onWinteringPad.Value; }
        }

        private Lazy<SupplementConsumedStructureSource> _onWinteringPad = new Lazy<SupplementConsumedStructureSource>();


        public SupplementComponentMonth CropGrazedInSitu
        {
            get { return _cropGrazed.Value; }
        }

        private Lazy<SupplementComponentMonth> _cropGrazed = new Lazy<SupplementComponentMonth>();

        /// <summary>
        /// Adds the DryMatterMade of the FromBlocks component at the blocks, shed, feed pad and
        /// wintering pad, creating any of them not yet accessed. Crop grazed in situ is not part of
        /// the total.
        /// </summary>
        public double GetDryMatterMade()
        {
            return OnBlocks.FromBlocks.DryMatterMade + InShed.FromBlocks.DryMatterMade +
                   OnFeedPad.FromBlocks.DryMatterMade + OnWinteringPad.FromBlocks.DryMatterMade;
        }

    }

    /// <summary>
    /// MonthData specialised for SupplementComponent values.
    /// </summary>
    internal class SupplementComponentMonth : MonthData<SupplementComponent>
    {

    }

    internal class SupplementComponent
    {
        public double DryMatter { get; set; }

        public double DryMatterMade { get; set; }

        public double MetabolizableEnergy { get; set; }

        private Nutrients.CompositeNutrient _nutrients;
        public Nutrients.CompositeNutrient Nutrients
        {
            get { return TalbeVio.Nutrients.CompositeNutrient.InstanceOf(ref _nutrients); }
            // Assigning null resets the backing field, and the getter then passes that null field
            // to InstanceOf again.
            set { _nutrients = value; }
        }

        public double WetWeight { get; set; }

        public double Digestibility { get; set; }



        public void PlusEquals(SupplementComponent component)
        {
            PlusEquals(component, 1);
        }

        /// <summary>
        /// Only DryMatter, MetabolizableEnergy and nutrients accumulate. WetWeight, Digestibility
        /// and DryMatterMade are left as they are. For example, DryMatter 100 plus a component with
        /// 40 at factor 0.5 becomes 120.
        /// </summary>
        public void PlusEquals(SupplementComponent component, double multiplicationFactor)
        {
            DryMatter += component.DryMatter * multiplicationFactor;
            MetabolizableEnergy += component.MetabolizableEnergy * multiplicationFactor;
            Nutrients.PlusEquals(component.Nutrients, multiplicationFactor);
        }

        /// <summary>
        /// Overwrites the same three values that PlusEquals accumulates, and the nutrients are
        /// copied into this component's existing set.
        /// </summary>
        public void Copy(SupplementComponent component)
        {
            DryMatter = component.DryMatter;
            MetabolizableEnergy = component.MetabolizableEnergy;
            Nutrients.Copy(component.Nutrients);
        }
    }

    /// <summary>
    /// A consumed-supplement component that also tracks monthly amounts, the nutrients not utilised
    /// and monthly feed timing.
    /// </summary>
    internal class SupplementComponentNonUtilised : SupplementComponent
    {
        public SupplementComponentMonth Monthly { get { return _monthly.Value; } }

        private Lazy<SupplementComponentMonth> _monthly = new Lazy<SupplementComponentMonth>();

        private Nutrients.CompositeNutrient _untilisedNutrients;
        public Nutrients.CompositeNutrient UnUtilisedNutrients
        {
            get { return TalbeVio.Nutrients.CompositeNutrient.InstanceOf(ref _untilisedNutrients); }
        }

        private MonthDataDouble _suppWPTiming;
        public MonthDataDouble FeedTiming
        {
            get
            {
                // Created on first read, so assigning null makes the next read return a new empty
                // MonthDataDouble.
                if (_suppWPTiming == null)
                {
                    _suppWPTiming = new MonthDataDouble();
                }
                return _suppWPTiming;
            }
            set
            {
                _suppWPTiming = value;
            }
        }

    }
}
