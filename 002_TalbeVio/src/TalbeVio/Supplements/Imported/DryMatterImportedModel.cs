/*
 * Specialises the dry matter model for imported supplement rules, taking amounts, dry matter
 * percentage, energy, digestibility and storage loss from each rule's own supplement data. While
 * distributing, it keeps running totals of metabolic energy over all rules and over hay/silage and
 * other fodder, from which GetFodderMetabolicRatio gives the fodder share.
 */
using TalbeVio.Farm;
using TalbeVio.Schema;

// ReSharper disable once CheckNamespace
namespace TalbeVio.Supplements.Imported
{
    internal class DryMatterImportedModel : DryMatterModel<ImportSupplementRuleType>
    {
        private double _fodderMetabolic;
        /// <summary>
        /// Both totals grow with every rule distributed and are never reset, so a second Calculate
        /// adds to them.
        /// </summary>
        private double _metabolicEnergy;

        public DryMatterImportedModel(FarmManagement farmManager)
            : base(farmManager)
        {
        }

        public double GetFodderMetabolicRatio()
        {
            // The negated test makes zero, negative and NaN totals all return 0.
            if (!(_metabolicEnergy > 0D))
            {
                return 0D;
            }

            // The fodder value and the denominator are both summed over all rules.
            return _fodderMetabolic / _metabolicEnergy;
        }

        protected override ISupplementSource GetSupplementSource()
        {
            return new SupplementImportedSource();
        }

        protected override IBlockSupplementSource GetBlockSupplementSource()
        {
            return new SupplementImportedSource();
        }

        protected override void OnDistribution(DryMatterDistribution model)
        {
            // Totals are added before the base applies storage loss, which reduces only dry matter
            // and not energy.
            AddCurrentSupplementMetabolicEnergyFodderValues();
            base.OnDistribution(model);
        }

        protected override double GetDryMatter()
        {
            var amount = 0D;
            var isDryWeight = Rule.Supplement.IsDryWeight;
            // Estimated amounts come from the cut area and count as dry weight. Otherwise the
            // entered weight is used, e.g. 10 t wet at 85 percent dry matter gives 8.5 t, returned
            // as 8500 kg.
            if (Rule.Supplement.EstimationMethod != EstimationMethodEnum.None &&
                Rule.Supplement.EstimationMethod != EstimationMethodEnum.Usedryweight)
            {
                amount = Supplements.CalculateSupplementAmount(Rule.Supplement, Rule.Supplement.AreaCut);
                isDryWeight = true;
            }
            else
            {
                amount = Rule.Supplement.Weight_t;
            }

            if (!isDryWeight)
            {
                amount = amount * Rule.Supplement.SupDM / 100D;
            }

            return amount * 1000D;
        }

        protected override double GetWetWeight(double dryMatter)
        {
            // Reverses the percentage step, e.g. 8500 kg at 85 percent gives 10000 kg wet.
            return dryMatter / (Rule.Supplement.SupDM / 100D);
        }

        protected override double GetMetabolicEnergy(double dryMatter)
        {
            return dryMatter * Rule.Supplement.SupME;
        }

        protected override double GetSupplementDigestability()
        {
            return Rule.Supplement.SupDigest;
        }

        protected override double GetStorageLoss()
        {
            var condition = Rule.Supplement.StorageCondition;
            // The table value is a percentage, so 10 becomes a loss fraction of 0.1.
            return SupplementDB.GetStorageLoss(condition, Rule.Supplement.CategoryGeneralType) / 100D;
        }

        private void AddCurrentSupplementMetabolicEnergyFodderValues()
        {
            _metabolicEnergy += Attributes.MetabolicEnergy;
            if (Rule.Supplement.CategoryGeneralType == SupplementGeneralTypeEnum.HaySilage ||
                Rule.Supplement.CategoryGeneralType == SupplementGeneralTypeEnum.Other)
            {
                _fodderMetabolic += Attributes.MetabolicEnergy;
            }
        }
    }
}
