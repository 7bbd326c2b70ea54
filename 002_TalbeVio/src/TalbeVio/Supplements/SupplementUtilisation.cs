/*
 * Converts utilisation percentages into the factor 1 − percentage / 100. Values come from
 * SupplementDB tables for bins and paddocks, keyed on the supplement's general type, which
 * defaults to Other. Dairy goats instead take the rate from the left-over feeding rule for
 * pasture, or for a wintering pad. GetUnUtilisation returns the complement of a factor.
 */
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using System.Linq;

namespace TalbeVio.Supplements
{
    class SupplementUtilisation
    {
        readonly OverseerAnalysisTypeScenarioManagement _management;
        readonly SupplementGeneralTypeEnum _generalType;

        public SupplementUtilisation( OverseerAnalysisTypeScenarioManagement management )
            : this( management, SupplementGeneralTypeEnum.Other )
        {
        }

        public SupplementUtilisation( OverseerAnalysisTypeScenarioManagement management, SupplementGeneralTypeEnum supplementGeneralType )
        {
            _management = management;
            _generalType = supplementGeneralType;
        }

        public double GetBin( SuppUtilBinEnum bin )
        {
            return GetUtilisationProportion( SupplementDB.GetUtilBin( bin, _generalType ) );
        }

        public double GetBin( LivestockEnterpriseType enterprise, SuppUtilBinEnum bin, StructureType structure )
        {
            // Dairy goats use the wintering pad left-over rule only when the structure is a
            // wintering pad; every other case falls back to the bin table.
            var winteringPad = structure != null && structure is WinteringPadStructureType;
            if( enterprise is DairyGoatEnterpriseType && winteringPad )
            {
                // With no such rule, the default rule's rate decides, and a rate that is not
                // positive becomes 40.
                var policy = _management.ListOfStockManagementRules.OfType<LeftOverFeedingWinteringPadRuleType>().FirstOrDefault() ?? new LeftOverFeedingWinteringPadRuleType();
                var utilisation = GetDairyGoatUtilisation( policy.Rate );

                return GetUtilisationProportion( utilisation );
            }

            return GetBin( bin );
        }

        public double GetPaddock( SuppUtilPaddockEnum paddock )
        {
            var utilisation = SupplementDB.GetUtilPaddock( paddock, _generalType );

            return GetUtilisationProportion( utilisation );
        }

        public double GetPaddock( LivestockEnterprise enterprise, SuppUtilPaddockEnum paddockUtilisation )
        {
            return GetPaddock( enterprise.UnderlyingType, paddockUtilisation );
        }

        public double GetPaddock( LivestockEnterpriseType enterprise, SuppUtilPaddockEnum paddockUtilisation )
        {
            if( enterprise is DairyGoatEnterpriseType )
            {
                // FirstOrDefault takes the first pastoral left-over rule, so any later ones are
                // ignored here.
                var policy = _management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().FirstOrDefault() ?? new LeftOverFeedingPastoralRuleType();
                var utilisation = GetDairyGoatUtilisation( policy.Rate );

                return GetUtilisationProportion( utilisation );
            }
            return GetPaddock( paddockUtilisation );
        }

        public double GetUnUtilisation( double utilisation )
        {
            return ( 1.0 - utilisation );
        }

        double GetDairyGoatUtilisation( double rate )
        {
            // A rate of 0 becomes 40, which converts to 0.6.
            return ( rate > 0.0 ) ? rate : 40.0;
        }

        double GetUtilisationProportion( double utilisationPercentage )
        {
            // 40 gives 1 − 0.4 = 0.6, and 100 gives 0.
            return 1.0 - utilisationPercentage / 100.0;
        }
    }
}
