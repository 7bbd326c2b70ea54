using System.Collections.Generic;
using TalbeVio.Farm;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Deer
{
    /// <summary>
    /// Deer metabolic requirements when stock is given as RSU. It takes a monthly distribution from
    /// the caller. Weights are those of red deer hinds, the breed the deer data is set for. The
    /// carcass kg per RSU below are estimates in the range of the beef and sheep figures beside
    /// this class; 0.56 is the deer dressing proportion used by the deer reconciliation.
    /// </summary>
    internal class DeerMetabolicRequirementsBasicRSU : MetabolicRequirementsBasicRSU
    {
        private DeerEnterprise _enterprise;

        public DeerMetabolicRequirementsBasicRSU(FarmManagement farmManager, LivestockEnterprise enterprise, MonthDataDouble distribution)
            : base(farmManager, enterprise, distribution)
        {
            _enterprise = enterprise as DeerEnterprise;
        }

        public override ParametersSectionReportType CreateParameterReport()
        {
            return new DeerMetabolicBasicRSUParameterReport(FarmManager, _enterprise).CreateParameterReport();
        }

        /// <summary>
        /// Sums per-block weight change scaled by area and the share of pasture consumed.
        /// </summary>
        protected override LiveAndBreedWeight GetLiveAndBreedWeightChange(IEnumerable<EnterpriseOnBlock> enterprises)
        {
            LiveAndBreedWeight liveAndBreedWeight = new LiveAndBreedWeight();

            foreach (EnterpriseOnBlock blockEnterprise in enterprises)
            {
                DeerOnBlockType ent = blockEnterprise.UnderlyingType as DeerOnBlockType;
                bool finishing = ent != null && ent.IsFinishing;
                // Finishing blocks carry no breeding stock.
                double carcassPerUnit = finishing ? 20.0 : 14.0;
                double breedWeight = finishing ? 0.0 : 0.3;

                double percConsumed = blockEnterprise.PercentageOfPastureConsumed / 100.0;

                double weight = carcassPerUnit / 0.56 * blockEnterprise.Block.Area * percConsumed;
                liveAndBreedWeight.LiveWeight += weight;
                liveAndBreedWeight.BreedWeight += weight * breedWeight;
                liveAndBreedWeight.Area += blockEnterprise.Block.Area * percConsumed;
            }

            return liveAndBreedWeight;
        }

        /// <summary>
        /// Animal count is RSU divided by RSU per animal; fawns are weaned at four months.
        /// </summary>
        protected override void CalculateGreenHouseGasRearedAndRatio()
        {
            int numberOfAnimals = (_enterprise.RSU / _enterprise.RSUPerAnimal).Round();
            double replacementRate = _enterprise.UnderlyingType.GetPercentageOfReplacements() / 100.0;
            double femaleMatureWeight = GetFemaleMatureWeight();
            double weaningWeight = femaleMatureWeight * GetWeightProportionAtAge(4);

            _enterprise.NumberReared = GetNumberReared(numberOfAnimals, replacementRate);
            _enterprise.Product = GetProductAllocation(numberOfAnimals, replacementRate, femaleMatureWeight, weaningWeight);
        }

        protected override double GetFemaleMatureWeight()
        {
            return (_enterprise.UnderlyingType as DeerEnterpriseType).GetMatureFemaleRelativeWeight(DeerBreedEnum.Red);
        }

        /// <summary>
        /// Deer weights depend on breed and sex, so the red hind curve is used.
        /// </summary>
        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return (_enterprise.UnderlyingType as DeerEnterpriseType).GetWeightProportionAtAge(DeerBreedEnum.Red, false, ageInMonths);
        }
    }
}
