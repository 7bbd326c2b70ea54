/*
 * Maps an effluent form to a piggery source, then scales a nitrogen amount by that source's factor
 * for each of the three overridden loss calculations. The constructor fixes the source once, and
 * each Get...Losses call is a single lookup in its static table multiplied by the nitrogen passed
 * in.
 */
namespace TalbeVio.Farm.Block.Fertiliser
{
    using TalbeVio.Nutrients;
    using TalbeVio.Schema;
    using System.Collections.Generic;

    internal class ImportedEffluentPiggeryLoss : ImportedEffluentLoss
    {
        /// <summary>
        /// Fraction of nitrogen lost by volatilisation for each source. For example, 100 of
        /// nitrogen loses 4 from Liquids, 2 from Screen and 0 from Pond.
        /// </summary>
        private static Dictionary<ImportedPiggerySourceEnum, double> _volatisationFactors
            = new Dictionary<ImportedPiggerySourceEnum, double>()
                {
                    {ImportedPiggerySourceEnum.Liquids, 0.04},
                    {ImportedPiggerySourceEnum.Screen, 0.02},
                    {ImportedPiggerySourceEnum.Pond, 0},
                    {ImportedPiggerySourceEnum.Undefined, 0}
                };

        /// <summary>
        /// Every entry is zero, so GetDenitricationLosses returns 0 for any source and any finite
        /// nitrogen amount.
        /// </summary>
        private static Dictionary<ImportedPiggerySourceEnum, double> _denitricationFactors
            = new Dictionary<ImportedPiggerySourceEnum, double>()
                {
                    {ImportedPiggerySourceEnum.Liquids, 0},
                    {ImportedPiggerySourceEnum.Screen, 0},
                    {ImportedPiggerySourceEnum.Pond, 0},
                    {ImportedPiggerySourceEnum.Undefined, 0}
                };

        /// <summary>
        /// Also all zero, so GetNitrateOxideLosses returns 0 for every source with finite input.
        /// </summary>
        private static Dictionary<ImportedPiggerySourceEnum, double> _nitrateOxideFactors
             = new Dictionary<ImportedPiggerySourceEnum, double>()
                {
                    {ImportedPiggerySourceEnum.Liquids, 0},
                    {ImportedPiggerySourceEnum.Screen, 0},
                    {ImportedPiggerySourceEnum.Pond, 0},
                    {ImportedPiggerySourceEnum.Undefined, 0}
                };

        private ImportedPiggerySourceEnum _source;

        /// <summary>
        /// Liquids maps to Liquids, Solids to Screen, and any other form to Pond. Undefined is
        /// never chosen here, so every table lookup finds its key.
        /// </summary>
        public ImportedEffluentPiggeryLoss(CompositeNutrient nutrients, EffluentFormEnum form)
            : base(nutrients, form)
        {
            if (form == EffluentFormEnum.Liquids)
            {
                _source = ImportedPiggerySourceEnum.Liquids;
            }
            else if (form == EffluentFormEnum.Solids)
            {
                _source = ImportedPiggerySourceEnum.Screen;
            }
            else
            {
                _source = ImportedPiggerySourceEnum.Pond;
            }
        }

        public override double GetVolatisationLosses(double nitrogen)
        {
            return nitrogen * _volatisationFactors[_source];
        }

        public override double GetDenitricationLosses(double nitrogen)
        {
            return nitrogen * _denitricationFactors[_source];
        }

        public override double GetNitrateOxideLosses(double nitrogen)
        {
            return nitrogen * _nitrateOxideFactors[_source];
        }

        private enum ImportedPiggerySourceEnum
        {
            Undefined,
            Liquids,
            Screen,
            Pond
        }

    }
}
