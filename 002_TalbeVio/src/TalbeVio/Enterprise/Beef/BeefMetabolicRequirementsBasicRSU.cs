/*
 * Beef version of the basic RSU metabolic requirements calculation. It supplies the beef parameter
 * report, per-block live and breeding weight totals, and the reared numbers and product allocation
 * used for greenhouse gas reporting. The base class gets the farm manager, enterprise and monthly
 * distribution, while this class keeps its own typed reference to the enterprise, which every
 * override reads or writes.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic;
using TalbeVio.Reports;
using System.Collections.Generic;

namespace TalbeVio.Enterprise.Beef
{
    using Schema;
    using Farm;

    internal class BeefMetabolicRequirementsBasicRSU : MetabolicRequirementsBasicRSU
    {
        private BeefEnterprise _enterprise;

        public  BeefMetabolicRequirementsBasicRSU(FarmManagement farmManager, LivestockEnterprise enterprise, MonthDataDouble distribution)
            : base(farmManager, enterprise, distribution)
        {
            // The overrides assume a BeefEnterprise here; for any other enterprise the cast gives
            // null.
            _enterprise = enterprise as BeefEnterprise;
        }

        public override ParametersSectionReportType CreateParameterReport()
        {
            BeefMetabolicBasicRSUParameterReport report =
                new BeefMetabolicBasicRSUParameterReport(FarmManager, _enterprise);
            return report.CreateParameterReport();
        }

        override protected LiveAndBreedWeight GetLiveAndBreedWeightChange(IEnumerable<EnterpriseOnBlock> enterprises)
        {
            double missingFinishing = 0.0;
            double breedWeight = 0.0;

            LiveAndBreedWeight liveAndBreedWeight = new LiveAndBreedWeight();

            foreach (EnterpriseOnBlock blockEnterprise in enterprises)
            {
                BeefOnBlockType ent = blockEnterprise.UnderlyingType as BeefOnBlockType;
                // Finishing beef uses 32.0 with no breeding share. Everything else, including
                // entries whose underlying type is not BeefOnBlockType, uses 15.3 with 0.3 of the
                // weight counted as breeding weight.
                if ((ent != null) && ent.IsFinishing)
                {
                    // its finishing
                    missingFinishing = 32.0;
                    breedWeight = 0.0;
                }
                else
                {
                    missingFinishing = 15.3;
                    breedWeight = 0.3;

                }

                double percConsumed = blockEnterprise.PercentageOfPastureConsumed / 100.0;

                // For example, a non-finishing 10 ha block with 50% consumed gives 15.3 / 0.56 ×
                // 10 × 0.5 ≈ 136.6 live weight, about 41.0 breeding weight and 5 ha of area, each
                // added to the running totals.
                double weight = missingFinishing / 0.56 * blockEnterprise.Block.Area * percConsumed;
                liveAndBreedWeight.LiveWeight += weight;
                liveAndBreedWeight.BreedWeight += weight * breedWeight;
                liveAndBreedWeight.Area += blockEnterprise.Block.Area * percConsumed;
            }

            return liveAndBreedWeight;
        }

        override protected void CalculateGreenHouseGasRearedAndRatio()
        {
            // The animal count is RSU divided by RSU per animal, rounded. The weaning proportion
            // is fixed at 0.2, and the 7-year weight is the mature female weight scaled by the age
            // proportion from the base class.
            int numberOfAnimals = (_enterprise.RSU / _enterprise.RSUPerAnimal).Round();
            double proportionAtWeaning = 0.2;
            double femaleMatureWeight = GetFemaleMatureWeight();
            double av7yr = femaleMatureWeight * GetWeightProportionAtAge(7);

            _enterprise.NumberReared = GetNumberReared(numberOfAnimals, proportionAtWeaning);
            _enterprise.Product = GetProductAllocation(numberOfAnimals, proportionAtWeaning, femaleMatureWeight, av7yr);
        }

        override protected double GetFemaleMatureWeight()
        {
            var ent = _enterprise.UnderlyingType as BeefEnterpriseType;
            // The mature weight is always looked up for Angus, whatever breeds the enterprise
            // holds.
            return ent.GetMatureFemaleRelativeWeight(BeefBreedEnum.Angus);
        }
   }
}
