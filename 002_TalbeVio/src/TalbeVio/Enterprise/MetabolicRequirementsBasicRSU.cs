using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Generic.Calendar;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Base for RSU-driven enterprises: energy intake comes from RSU, live weight and
    /// greenhouse-gas split come from subclasses.
    /// </summary>
    internal abstract class MetabolicRequirementsBasicRSU : MetabolicRequirements
    {
        public delegate double LiveWeightSold(System.Collections.Generic.IEnumerable<EnterpriseOnBlock> enterprises);

        private LivestockEnterprise _enterprise;
        private MonthDataDouble _distribution;

        protected internal sealed class LiveAndBreedWeight
        {
            public double LiveWeight { get; set; }
            public double BreedWeight { get; set; }
            public double Area { get; set; }
        }


        abstract protected void CalculateGreenHouseGasRearedAndRatio();
        abstract protected double GetFemaleMatureWeight();
        abstract protected LiveAndBreedWeight GetLiveAndBreedWeightChange(System.Collections.Generic.IEnumerable<EnterpriseOnBlock> enterprises);


        public MetabolicRequirementsBasicRSU(FarmManagement farmManager, LivestockEnterprise enterprise, MonthDataDouble distribution)
            : base(farmManager)
        {
            _distribution = distribution;
            _enterprise = enterprise;
        }

        /// <summary>
        /// Order matters: intake is written first, then travel distances feed the live weight step,
        /// and reared ratios run last.
        /// </summary>
        public override void Calculate()
        {
            CalculateMetabolicEnergyIntake();
            LiveStockEnterpriseDistanceTravelled liveStockDistance = this.CalculateGreenHouseGasTravel();
            LiveAndBreedWeight weights = this.GetLiveAndBreedWeightChange(FarmManager.AnimalsOnBlock.Where(p => p.Enterprise.Id == _enterprise.Id));
            this.LiveWeightSoldCalculation(weights, this.GetFemaleMatureWeight(), liveStockDistance.ToStore, liveStockDistance.ToWorks, liveStockDistance.WinterGrazing);
            this.CalculateGreenHouseGasRearedAndRatio();
        }

        public override Reports.ParametersSectionReportType CreateParameterReport()
        {
            return new MetabolicRequirementsBasicRSUParameterReport(FarmManager, _enterprise).CreateParameterReport();
        }

        /// <summary>
        /// Calculates the metabolic energy intake for the enterprise.
        /// </summary>
        private void CalculateMetabolicEnergyIntake()
        {
            // ME intake is a function of RSU
            double pastureMetabolicEnergyIntake = _enterprise.RSU * 6000;

            double modifiedMetabolicEnergyIntake = 0;
            double modifiedMetabolicEnergyLeftOut = 0;
            double modifiedMetabolicEnergyConversionFactor = 0;

            // With zero or negative RSU nothing is written, so Requirements and
            // MERequirementsWinterOff keep their previous values.
            if (pastureMetabolicEnergyIntake > 0)
            {
                // get the distribution of the enteprise if all enterprises are on the same block and all months are not grazed off
                MonthDataDouble distributionBlockGrazed = GetDistributionBlockGrazed();

                // if the enterprise is grazed off then the distribution will change, work it out now (can't work it out earlier because
                // we need to know if any of the enterprise are grazed off in the previous step first)
                pastureMetabolicEnergyIntake = AdjustPastureMEForGrazingOff(pastureMetabolicEnergyIntake);

                // by now have a)adjusted for grazing off b) how many months are grazed off
                // c) go through this months and write to out 
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Percentage grazed off as a fraction, e.g. 50 becomes 0.5.
                    modifiedMetabolicEnergyConversionFactor = (_enterprise.GrazingOff.PercentageGrazedOff[month] / 100);
                    modifiedMetabolicEnergyIntake = pastureMetabolicEnergyIntake * distributionBlockGrazed[month] * (1 - modifiedMetabolicEnergyConversionFactor);
                    // Left-out energy is the grazed-off share of the month's full intake, so 50% off gives
                    // intake * 0.5.
                    modifiedMetabolicEnergyLeftOut = pastureMetabolicEnergyIntake * distributionBlockGrazed[month] * modifiedMetabolicEnergyConversionFactor;

                    _enterprise.MEIntake.Requirements[month] = modifiedMetabolicEnergyIntake;
                    _enterprise.MERequirementsWinterOff[month] = modifiedMetabolicEnergyLeftOut;
                    // Overwritten each month, so only the last month's value remains.
                    _enterprise.MEIntake.BreedingRequirements = modifiedMetabolicEnergyIntake * 0.8;
                }
                OnMetabolicCalculationCompleted(_enterprise.MEIntake.Requirements);
            }
        }


        /// <summary>
        /// Gets the distances travelled by the animals for the region and the fuel transport settings.
        /// </summary>
        private LiveStockEnterpriseDistanceTravelled CalculateGreenHouseGasTravel()
        {
            GHGFootprintFuelTransportType fuelTransport = FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport;
            return LiveStockEnterpriseDistanceTravelled.Create(this.FarmManager.Region, fuelTransport);
        }

        /// <summary>
        /// Work out the total volume of live weight sold.
        /// This is then split between the volume sold to works and the volume sold to stores
        /// This calculation has units kg/ha/year.
        /// </summary>
        private void LiveWeightSoldCalculation(LiveAndBreedWeight weights, double matureWeight, int soldStoreDistance, int soldWorksDistance, int grazingOffDistance)
        {
            double liveWeightSold = weights.LiveWeight;
            double breedWeight = weights.BreedWeight;
            double area = weights.Area;

            // Per-hectare weights scaled by RSU; an Area of zero gives infinity or NaN.
            _enterprise.LiveWeightOnFarm = (liveWeightSold + breedWeight) / area * _enterprise.RSU;
            _enterprise.LiveWeightOnFarmBreeding = (breedWeight) / area * _enterprise.RSU;

            // Half of the scaled live weight counts as sold, then split evenly between works and
            // store.
            double totalAmountSoldAsLiveWeight = liveWeightSold / area * _enterprise.RSU * 0.5;
            _enterprise.LiveWeightTransfered.SoldWorks = totalAmountSoldAsLiveWeight * 0.50000001;
            _enterprise.LiveWeightTransfered.SoldStore = totalAmountSoldAsLiveWeight * 0.50000001;

            // Distance-weighted amounts, e.g. 100 kg sold with 50 km to store gives 100 * 0.5 * 50
            // = 2500.
            _enterprise.LiveWeightDistance.SoldStore = totalAmountSoldAsLiveWeight * 0.5 * soldStoreDistance;
            _enterprise.LiveWeightDistance.SoldWorks = totalAmountSoldAsLiveWeight * 0.5 * soldWorksDistance;

            OnLiveWeightSoldCalculation(totalAmountSoldAsLiveWeight);

            // Head count is RSU divided by RSU per animal, rounded.
            SetLiveWeightForWinteringOff(_enterprise, matureWeight, ((_enterprise.RSU / _enterprise.RSUPerAnimal)).Round(), grazingOffDistance);


        }



        private double AdjustPastureMEForGrazingOff(double pastureME)
        {
            //get the new desired distribution based on the month grazed off
            MonthDataDouble newDistribution = new MonthDataDouble();

            if (_enterprise.GrazingOff.IsGrazingOff)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    //adjust the distribution for the percentage being grazed off (if the month is 50% grazed off then we only cover 50% of it)
                    newDistribution[month] = _distribution[month] * (1 - (_enterprise.GrazingOff.PercentageGrazedOff[month] / 100));
                }

                //adjust the input value generally this will be the rsu*convert to me factor
                //but, if we are grazed off we have actually 'lost' some of the pasture
                //so we need to looks at the 'old' distribution sum and adjust the pasture ME
                double newSum = newDistribution.Sum(p => p.Value);
                double oldSum = _distribution.Sum(p => p.Value);
                pastureME = pastureME * oldSum / newSum;
            }
            return pastureME;
        }

        /// <summary>
        /// Gets the usual distribution, if all enterprises are on the block for all months and none are grazed off
        /// else it is 0'd out.
        /// </summary>
        /// <returns></returns>
        private MonthDataDouble GetDistributionBlockGrazed()
        {
            MonthDataDouble distributionBlockGrazed = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // A month is zeroed only when nothing is grazed off, nothing is on a wintering pad
                // and no block carries the enterprise; grazed-off months keep their share.
                if (_enterprise.GrazingOff.PercentageGrazedOff[month] == 0 && FarmManager.AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad(month, _enterprise.Id) == 0)
                {
                    var blocks = this.FarmManager.Blocks;
                    if (!blocks.Any(p => p.IsEntepriseOnBlockOnMonth(_enterprise.Id, month)))
                    {
                        distributionBlockGrazed[month] = 0;
                        continue;
                    }
                }
                distributionBlockGrazed[month] = _distribution[month];
            }

            // Rescaled to proportions, so zeroed months push their share onto the others.
            return distributionBlockGrazed.GetAsProportion();
        }


        /// <summary>
        /// Default recalculates RSU after the monthly intake is written; overriding without calling
        /// base skips that.
        /// </summary>
        protected virtual void OnMetabolicCalculationCompleted(MonthDataDouble metabolicRequirements)
        {
            _enterprise.ReCalculateRSU();
        }


        protected virtual void OnLiveWeightSoldCalculation(double totalLiveWeight)
        {
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _enterprise.UnderlyingType.GetWeightProportionAtAge(ageInMonths);
        }
    }
}
