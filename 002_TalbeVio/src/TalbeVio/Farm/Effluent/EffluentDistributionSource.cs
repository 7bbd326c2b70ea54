/*
 * Holds the effluent distribution for three sources: feed pad, wintering pad and stand-off. Each
 * is created on its first read and reused afterwards, so callers never get null, and changes made
 * through a getter persist for later reads.
 */
namespace TalbeVio.Farm.Effluent
{
    internal class EffluentDistributionSource
    {
        /// <summary>
        /// Null until the matching property is first read, so code in this class should read the
        /// property rather than the field.
        /// </summary>
        private EffluentDistribution _fromFeedPad;
        private EffluentDistribution _fromWinteringPad;
        private EffluentDistribution _fromStandOff;

        public EffluentDistribution FromFeedPad
        {
            get
            {
                if (this._fromFeedPad == null)
                {
                    this._fromFeedPad = new EffluentDistribution();
                }

                return this._fromFeedPad;
            }
        }

        public EffluentDistribution FromWinteringPad
        {
            get
            {
                if (this._fromWinteringPad == null)
                {
                    this._fromWinteringPad = new EffluentDistribution();
                }

                return this._fromWinteringPad;
            }
        }

        public EffluentDistribution FromStandOff
        {
            get
            {
                if (this._fromStandOff == null)
                {
                    this._fromStandOff = new EffluentDistribution();
                }

                return this._fromStandOff;
            }
        }
    }
}
