/*
 * Gives nitrogen losses for imported dairy effluent by multiplying a nitrogen amount by a factor
 * looked up from the effluent's source kind. The constructor fixes the source kind once. There are
 * three static tables: volatilisation, denitrification and nitrate oxide. With the table values
 * shown, only liquid volatilisation is nonzero. For example, 100 of nitrogen from liquids loses 2
 * to volatilisation and nothing to the other two.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Generic;

namespace TalbeVio.Farm.Block.Fertiliser
{
    internal class ImportedEffluentDairyLoss: ImportedEffluentLoss
    {
        private enum ImportedDairySourceEnum
        {
            Undefined,
            Liquids,
            Solids
        }

        private ImportedDairySourceEnum _source;

        public ImportedEffluentDairyLoss(Nutrients.CompositeNutrient nutrients, Schema.EffluentFormEnum form):
            base(nutrients, form)
        {
            // Untreated effluent is rejected outright, and every other form that is not Liquids is
            // treated as Solids.
            if (form == Schema.EffluentFormEnum.Untreated)
                throw new NotImplementedException(string.Format("Unsupported imported dairy effluent form {0}", form));
            
            // Only Liquids or Solids are ever assigned here, so the Undefined rows in the tables
            // are never read through this class.
            _source = form == Schema.EffluentFormEnum.Liquids? 
                ImportedDairySourceEnum.Liquids :
                ImportedDairySourceEnum.Solids;
        }

        public override double GetVolatisationLosses(double nitrogen)
        {
            // For example, liquids with 50 of nitrogen give 50 × 0.02 = 1.0, and solids give 0.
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

        /// <summary>
        /// Each table must keep a row for every source value, or the indexer in the matching Get
        /// method throws a KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ImportedDairySourceEnum, double> _volatisationFactors =
            new Dictionary<ImportedDairySourceEnum, double>()
                {
                    { ImportedDairySourceEnum.Liquids, 0.02 },
                    { ImportedDairySourceEnum.Solids, 0.0 },
                    { ImportedDairySourceEnum.Undefined, 0.0 }
                };
        private static readonly Dictionary<ImportedDairySourceEnum, double> _denitricationFactors =
            new Dictionary<ImportedDairySourceEnum, double>()
                {
                    { ImportedDairySourceEnum.Liquids, 0.0 },
                    { ImportedDairySourceEnum.Solids, 0.0 },
                    { ImportedDairySourceEnum.Undefined, 0.0 }
                };
        private static readonly Dictionary<ImportedDairySourceEnum, double> _nitrateOxideFactors =
            new Dictionary<ImportedDairySourceEnum, double>()
                {
                    { ImportedDairySourceEnum.Liquids, 0.0 },
                    { ImportedDairySourceEnum.Solids, 0.0 },
                    { ImportedDairySourceEnum.Undefined, 0.0 }
                };
    }
}
