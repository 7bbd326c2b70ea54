/*
 * Base for models that turn each supplement rule of type T in the scenario's management rules into
 * dry matter fed to enterprises. Calculate runs a start hook, then for each rule stores it in
 * Rule, works out its dry matter in kg, and picks a distribution model from the rules sharing its
 * SupplementID. It then builds the supplement attributes and hands them to that model with a
 * supplement source. The same EnterpriseDryMatter instance is given to the distribution models and
 * later read by ProportionWeightDigested, which therefore belongs after Calculate.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Supplements.Imported;

// ReSharper disable once CheckNamespace
namespace TalbeVio.Supplements
{
    internal abstract class DryMatterModel<T> where T : SupplementAmountRuleType
    {
        private readonly EnterpriseDryMatter _enterpriseDryMatter;
        /// <summary>
        /// Set once a paddock distribution is chosen and never reset, so it stays true for the rest
        /// of this model's life.
        /// </summary>
        private bool _redistributionRequired;

        protected DryMatterModel(FarmManagement farmManager)
        {
            FarmManager = farmManager;
            _enterpriseDryMatter = new EnterpriseDryMatter(FarmManager);
        }

        protected FarmManagement FarmManager { get; private set; }
        /// <summary>
        /// Set per rule by OnCalculate; the Get and Create methods below read it, so they only make
        /// sense while a rule is being calculated.
        /// </summary>
        protected T Rule { get; private set; }
        protected SupplementAttributes Attributes { get; private set; }

        public void Calculate()
        {
            OnCalculationBegin();

            foreach (T rule in GetSupplementsFed())
            {
                OnCalculate(rule);
            }
        }

        protected abstract ISupplementSource GetSupplementSource();
        protected abstract IBlockSupplementSource GetBlockSupplementSource();

        public virtual void ProportionWeightDigested()
        {
            // divide weightDmigested by total DM of intake
            ISupplementSource supplementSource = GetSupplementSource();

            // Turns each enterprise's digested weight into a ratio over its dry matter, e.g. 300
            // over 1200 gives 0.25, or 0 where dry matter is not positive; the dry matter is then
            // zeroed, so a second call writes 0.
            foreach (var enterprise in FarmManager.Enterprises)
            {
                var dryMatter = _enterpriseDryMatter.GetDryMatter(enterprise.Id);
                var dmWeightDigested = 0D;

                if (dryMatter > 0D)
                {
                    dmWeightDigested = supplementSource.GetWeightDigested(enterprise) / dryMatter;
                }
                else
                {
                    dmWeightDigested = 0D;
                }

                supplementSource.SetWeightDigested(enterprise, dmWeightDigested);
                _enterpriseDryMatter.Zero(enterprise.Id);
            }
        }

        public bool IsSupplementRedistributionRequired()
        {
            return _redistributionRequired;
        }

        protected virtual void OnCalculationBegin()
        {
        }

        protected void SetSupplementRedistributionRequired()
        {
            _redistributionRequired = true;
        }

        protected virtual void OnCalculate(T rule)
        {
            Rule = rule;

            var dryMatter = GetDryMatter();
            // Rules with zero or negative amounts are skipped without choosing a distribution
            // model or raising.
            if (dryMatter <= 0D)
            {
                return;
            }

            CalculateDryMatterConsumption(dryMatter);
        }

        protected virtual IEnumerable<T> GetSupplementsFed()
        {
            return FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<T>();
        }

        protected virtual DryMatterDistribution CreateDistributionModel(EnterpriseDryMatter enterpriseDryMatter)
        {
            // A structure rule for the same SupplementID wins over a blocks rule.
            if (IsRuleApplied<FeedSupplementOnStructureRuleType>())
            {
                return new DryMatterStructureDistribution(FarmManager, Rule, enterpriseDryMatter);
            }
            else if (IsRuleApplied<FeedSupplementOnBlocksRuleType>())
            {
                SetSupplementRedistributionRequired();
                return new DryMatterPaddockDistribution(FarmManager, Rule, enterpriseDryMatter,
                    GetBlockSupplementSource());
            }

            // Null here makes CalculateDryMatterConsumption throw NotSupportedException.
            return null;
        }


        protected virtual SupplementAttributes CreateAttributes(double dryMatter)
        {
            // Energy and wet weight come from the dry matter before storage loss, which is applied
            // later in OnDistribution.
            var metabolicEnergy = GetMetabolicEnergy(dryMatter);
            var wetWeight = GetWetWeight(dryMatter);
            var digestibility = GetSupplementDigestability();

            return new SupplementAttributes() { DryMatter = dryMatter, MetabolicEnergy = metabolicEnergy, WetWeight = wetWeight, Digestibility = digestibility };
        }

        protected virtual void OnDistribution(DryMatterDistribution model)
        {
            FactorDryMatterStorageLoss();

            var supplementSource = GetSupplementSource();

            model.Distribute(supplementSource, Attributes);
        }

        protected virtual double GetMetabolicEnergy(double dryMatter)
        {
            return dryMatter * GetMetabolicEnergyContent();
        }

        protected virtual double GetDryMatter()
        {
            // Tonnes to kg, e.g. 2.5 t gives 2500.
            return Rule.Supplement.Weight_t * 1000;
        }

        protected virtual double GetWetWeight(double dryMatter)
        {
            var dmAmountCalc = new DryMatterAmountCalculator();

            return dryMatter / dmAmountCalc.SuppDMContent(Rule.Supplement.Category);
        }

        protected virtual double GetMetabolicEnergyContent()
        {
            return SupplementDB.GetSupplementOutAverageMetabolicEnergyFactors(Rule.Supplement.Category);
        }

        protected virtual double GetSupplementDigestability()
        {
            // Digestibility is derived from the category's average energy content, not from the
            // individual supplement.
            return LivestockEnterpriseType.ConvertMEToDigestability(GetMetabolicEnergyContent());
        }

        protected bool IsRuleApplied<TSupplement>() where TSupplement : SupplementAmountRuleType
        {
            // True when any rule of type TSupplement shares the current rule's SupplementID,
            // whatever type the current rule itself is.
            var matchingSupplements =
                FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<TSupplement>()
                    .Where(record => record.SupplementID == Rule.SupplementID);

            return matchingSupplements.IsNotEmpty();
        }

        private void CalculateDryMatterConsumption(double dryMatter)
        {
            DryMatterDistribution distributionModel = CreateDistributionModel(_enterpriseDryMatter);
            if (distributionModel == null)
            {
                throw new System.NotSupportedException(string.Format("No distribution method found for supplement {0}", Rule.SupplementID));
            }

            Attributes = CreateAttributes(dryMatter);

            OnDistribution(distributionModel);
        }

        protected virtual double GetStorageLoss()
        {
            return 0D;
        }

        /// <summary>
        /// Only DryMatter is scaled, e.g. a loss of 0.1 turns 2000 into 1800; the base loss of 0
        /// leaves it unchanged.
        /// </summary>
        protected virtual void FactorDryMatterStorageLoss()
        {
            // adjust dry matter down for the storage loss.
            Attributes.DryMatter *= 1D - GetStorageLoss();
        }
    }
}
