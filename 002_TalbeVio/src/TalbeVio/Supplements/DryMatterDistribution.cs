/*
 * Spreads one supplement rule's dry matter across livestock enterprises, with subclasses choosing
 * where it goes. The constructor fixes the farm, the rule, a utilisation helper keyed on the
 * supplement's general category and a shared per-enterprise dry matter accumulator. Distribute
 * stores the source and attributes, then hands control to the subclass's OnDistribution. The
 * protected helpers write the results in two places: utilised dry matter goes to the accumulator,
 * and wet weight, dry matter and energy go to a source component.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm.Block;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Supplements
{
    abstract class DryMatterDistribution
    {
        protected ISupplementSource Source { get; private set; }

        protected FarmManagement FarmManager { get; private set; }

        protected SupplementAttributes Attributes { get; private set; }

        protected SupplementAmountRuleType Rule { get; private set; }

        protected SupplementUtilisation Utilisation { get; private set; }

        protected EnterpriseDryMatter EnterpriseAllocation { get; set; }

        protected DryMatterDistribution( FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter )
        {
            FarmManager = farmManager;
            Rule = rule;
            // All utilisation lookups on this instance use the supplement's general category
            // table.
            Utilisation = new SupplementUtilisation( FarmManager.Scenario.Management, rule.Supplement.CategoryGeneralType );
            EnterpriseAllocation = enterpriseDryMatter;
        }

        /// <summary>
        /// Source and Attributes are set only here, so OnDistribution and every helper that reads
        /// them depend on this call coming first; calling it again replaces both.
        /// </summary>
        public void Distribute( ISupplementSource distribution, SupplementAttributes attributes)
        {
            Attributes = attributes;
            Source = distribution;

            OnDistribution();
        }

        protected abstract void OnDistribution();
        
        protected abstract SupplementConsumedSource GetSupplementTarget(LivestockEnterprise enterprise);
        
        public virtual bool IsDistributedOnPaddocks
        {
            get { return false; }
        }

        protected virtual void AddEnterpriseDryMatter( LivestockEnterprise enterprise, double dryMatter, double utilisation )
        {
            // The accumulator receives dry matter times utilisation, so 100 at a utilisation of
            // 0.6 adds 60 to the enterprise's total.
            EnterpriseAllocation.AddDryMatter( enterprise.Id, dryMatter * utilisation );
        }

        protected virtual void AddEnterpriseDryMatter( LivestockEnterprise enterprise, double dryMatter )
        {
            // Passing 1.0 records the amount unscaled, for values that are already utilised.
            AddEnterpriseDryMatter( enterprise, dryMatter, 1.0 );
        }

        protected virtual void AddEnterpriseDryMatter( LivestockEnterprise enterprise, SupplementAttributes attributes )
        {
            AddEnterpriseDryMatter( enterprise, attributes.DryMatter, attributes.Utilisation );
        }
        
        protected virtual SupplementComponentNonUtilised GetSupplementSource(SupplementConsumedSource source)
        {
            return Source.GetSupplementComponent( source );
        }

        protected virtual void AddWeightDigested( LivestockEnterprise enterprise, double amountToAdd )
        {
            Source.AddWeightDigested( enterprise, amountToAdd );
        }

        protected void AllocateSupplementAttributes(SupplementComponentNonUtilised component)
        {
            AllocateSupplementAttributes( component, Attributes );
        }

        protected virtual void AllocateSupplementAttributes( SupplementComponentNonUtilised component, SupplementAttributes attributes )
        {
            // Wet weight is added in full, while dry matter and energy are scaled by utilisation;
            // wet 200, dry 80 and energy 900 at 0.5 add 200, 40 and 450.
            component.WetWeight += attributes.WetWeight;
            component.DryMatter += attributes.DryMatter * attributes.Utilisation;
            component.MetabolizableEnergy += attributes.MetabolicEnergy * attributes.Utilisation;
        }
    }
}
