/*
 * Applies DCD nitrification inhibitor to one pastoral block. It turns monthly temperature, soil
 * moisture and drainage into leaching and nitrous oxide reduction factors, and keeps the strongest
 * factor per month on each grazing enterprise. SetDCDBlockFactors is the entry point. A farm-wide
 * inhibitor takes priority and is spread across the months that follow each application. Otherwise
 * the block's own applications affect only their own month. The shared _soilMoistureRate field
 * must be set by SetBurnsData for a month before that month's effect is calculated. The static and
 * report methods build the DCD parameter table and the percentage reductions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Model
{
    /// <summary>
    /// Model for processing DCD on a block
    /// </summary>
    internal class DCDModel
    {
        /// <summary>
        /// Set by SetBurnsData and read by GetDCDEffect and GetDCDRemaining. If SetBurnsData is
        /// skipped for a month, the previous month's rate is used silently.
        /// </summary>
        private double _soilMoistureRate;

        private readonly OverseerAnalysisTypeScenarioResources _scenarioResources;
        private readonly PastoralBlockType _blockType;
        private readonly PastoralBlock _block;

        public DCDModel(PastoralBlock block, OverseerAnalysisTypeScenarioResources scenarioResources)
        {
            _scenarioResources = scenarioResources;
            _block = block;
            // The cast gives null when the block is not a PastoralBlockType. The block-level
            // branch of SetDCDBlockFactors dereferences this field, so it needs a pastoral block
            // type.
            _blockType = block.Block as PastoralBlockType;
        }

        #region Report Generation for calculations

        /// <summary>
        /// Produces one row per application, numbered from 1, with the month label and rotation
        /// length. Then come the fertiliser-within-seven-days and long-term factor rows. The
        /// enterprise row is added only when the enterprise list is not empty.
        /// </summary>
        public static ParametersSectionReportType CreateParametersReport(NitrateInhibitorType nitrateInhibitor, List<Enterprise.LivestockEnterprise> enterpriseApplication, string title = "DCD")
        {
            var parameters = new ParametersSectionReportType() { Title = title };

            //add rows
            var builder = new ParameterReportBuilder();
            for (int appCount = 0; appCount < nitrateInhibitor.ListOfApplications.Count(); appCount++)
            {
                DCDApplicationRotationType application = nitrateInhibitor.ListOfApplications[appCount];
                parameters.Add(builder.CreateItem(
                    string.Format("Application {0}", appCount + 1),
                    builder.GetXmlEnumAttributeValue(application.Month),
                    application.RotationLength));
            }

            parameters.Add(builder.CreateItem("Fertiliser N applied within 7 days of DCD application",
                                              nitrateInhibitor.NFertiliserAppliedWithinSevenDays));
            //add other rows
            parameters.Add(builder.CreateItem("DCD long term factor", nitrateInhibitor.LongTermFactor));

            if (enterpriseApplication.IsNotEmpty())
            {
                string enterprises = string.Empty;
                foreach (Enterprise.LivestockEnterprise livestockEnterprise in enterpriseApplication.Where(p => p.UnderlyingType.DCDInhibitorApplied))
                {
                    // Each name gets a trailing ", ", so two enterprises give "A, B, ". If none
                    // have DCD applied, the string stays empty and the "not applied" row is
                    // written with an empty value.
                    enterprises += livestockEnterprise.ToString() + ", ";
                }

                if (string.IsNullOrWhiteSpace(enterprises))
                {
                    parameters.Add(builder.CreateItem("DCD not applied to paddocks", enterprises));
                }
                else
                {
                    parameters.Add(builder.CreateItem("DCD applied to paddocks, following grazing by stock classes", enterprises));
                }

            }

            return parameters;
        }

        public void CreateDCDOtherValues(BlockOtherValuesReportType report)
        {
            // The reduction values are reported when the farm-wide inhibitor is used or when any
            // pastoral block in the scenario uses its own.
            bool blocksHaveNitrateInhibitor = _scenarioResources.ListOfBlocks.OfType<PastoralBlockType>().Any(p => p.NitrateInhibitor.IsUsed);

            if (_scenarioResources.NitrateInhibitor.IsUsed || blocksHaveNitrateInhibitor)
            {
                double insideN20 = 0;
                double insideLeaching = 0;

                // When direct nitrous oxide is zero or negative, both percentages stay 0. This
                // avoids dividing by a total that could be zero.
                if (_block.DirectNitrateOxide > 0)
                {
                    // The share saved is saved divided by (remaining plus saved). For example,
                    // direct 3 and saved 1 give 1 / 4 = 0.25, which is reported as 25.
                    insideN20 = _block.NitrogenSaved.NitrateOxide / (_block.DirectNitrateOxide + _block.NitrogenSaved.NitrateOxide);
                    double leachingTotal = (_block.Budget.LeachOut[NutrientEnum.N].Value + _block.Budget.UrineLeachOut[NutrientEnum.N].Value +
                                            _block.Budget.Drainage[NutrientEnum.N].Value);
                    // Leaching uses the same ratio. The remaining amount is leach-out plus urine
                    // leach-out plus drainage N.
                    insideLeaching = _block.NitrogenSaved.Leaching / (leachingTotal + _block.NitrogenSaved.Leaching);
                }

                report.AddValue("ReductionInN2O", "DCD: % reduction in direct nitrous oxid emissions", (insideN20 * 100).Round().ToString("0"));
                report.AddValue("ReductionInLeaching", "DCD: % reduction in leaching", (insideLeaching * 100).Round().ToString("0"));
            }
        }

        #endregion

        #region DCD

        /// <summary>
        /// Set DCD on each block
        /// </summary>
        public void SetDCDBlockFactors(Generic.Calendar.MonthDataDouble soilMoisture, Generic.Calendar.MonthDataDouble drainage300, Generic.Calendar.MonthDataDouble temperature)
        {
            //number of applications (Applications per year)
            double applications = 0;

            // The farm-wide inhibitor wins: when it is used, the block's own inhibitor settings
            // are ignored entirely.
            if (_scenarioResources.NitrateInhibitor.IsUsed)
            {
                //get generic farm inhibitor
                foreach (DCDApplicationRotationType rotation in _scenarioResources.NitrateInhibitor.ListOfApplications)
                {
                    SetFarmDCDBlockFactors(rotation, soilMoisture, temperature);
                    applications++;
                }
            }
            else if (_blockType.NitrateInhibitor.IsUsed)
            {
                //loop block
                foreach (DCDApplicationRotationType blockDCD in _blockType.NitrateInhibitor.ListOfApplications)
                {
                    // This must come first so that GetDCDEffect uses the soil moisture rate of the
                    // application month.
                    SetBurnsData(blockDCD.Month, soilMoisture);

                    // Drainage comes from the block's own Drainage300 for the month after the
                    // application, not from the drainage300 argument. Only the application month
                    // receives an effect.
                    double dcdEffect = GetDCDEffect(temperature[blockDCD.Month], _block.Drainage300[blockDCD.Month.Next()], _blockType.NitrateInhibitor.LongTermFactor);
                    double dcdN2OEffect = GetDCDN2OEffect(_blockType.NitrateInhibitor.LongTermFactor);
                    BlockDCDAllocation(blockDCD.Month, dcdEffect, dcdN2OEffect);

                    if (_blockType.NitrateInhibitor.NFertiliserAppliedWithinSevenDays)
                    {
                        // The application month's fertiliser RDCD is overwritten with this effect,
                        // unlike the farm path, which keeps the larger value.
                        _block.FertiliserManager.RDCD[blockDCD.Month] = dcdEffect;
                    }

                    applications++;
                }
            }

            // The stored value is the application count times 6, so two applications give 12.
            _block.Budget.DCDApplication[NutrientEnum.N].Value = applications * 6;
        }

        /// <summary>
        /// Spreads one farm-wide application forward month by month. applicationFactored is the
        /// fraction of the current month still inside the application period. blockDCD is the
        /// cumulative fraction of DCD that remains once coverage drops below a full month.
        /// </summary>
        private void SetFarmDCDBlockFactors(
            DCDApplicationRotationType rotation,
            Generic.Calendar.MonthDataDouble soilMoisture,
            Generic.Calendar.MonthDataDouble monthlyTemperature)
        {
            double applicationFactored = 1.0;
            double blockDCD = 1.0;
            double totalDays = 0;
            double days = 0;

            // The period is at least the length of the starting month, so the first month is
            // always fully covered. A 20-day rotation starting in a 31-day month becomes 31 days,
            // while a 45-day rotation stays 45.
            int applicationDays = Math.Max(rotation.RotationLength, rotation.Month.DaysInMonth());
            // Blends the full effect for the covered fraction with an effect scaled by the
            // remaining DCD for the rest. For example, dcd 0.5, coverage 0.4 and remaining 0.6
            // give 0.2 + 0.18 = 0.38.
            Func<double, double, double, double> calcDCD = (dcd, monthFactored, dcdRemaining) => dcd * monthFactored + dcd * (1 - monthFactored) * dcdRemaining;

            //Fit dcd into the months until there are no days left
            foreach (MonthEnum month in MonthEnumEnumerator.GetInRange(rotation.Month))
            {
                //has the rotation passed the month
                days += month.DaysInMonth();
                // Trace for 45 days starting in January: January reaches 31 days, within 45, so
                // coverage is 1. February reaches 59, over 45 while the previous coverage was 1,
                // so coverage is (45 - 31) / 28 = 0.5. Every month after that gets 0.
                if (days > applicationDays && applicationFactored == 1)
                {
                    applicationFactored = (applicationDays - totalDays) / month.DaysInMonth();
                }
                else if (days > applicationDays)
                {
                    applicationFactored = 0;
                }
                else
                {
                    applicationFactored = 1;
                }

                SetBurnsData(month, soilMoisture);
                double monthlyDrainage = _block.Drainage300[month.Next()];

                //how much is left after the month has passed
                if (applicationFactored < 1.0)
                {
                    // At 10 degrees the half-life is about 72.5, so decay for a 31-day month is 1
                    // - 31 / 145 ≈ 0.79. At high temperatures this goes negative; for example, 30
                    // degrees gives a half-life of about 13.5.
                    double decay = 1 - month.DaysInMonth() / (2 * GetDCDHalfLife(monthlyTemperature[month]));
                    // Multiplies across months, so remaining DCD shrinks with each month after
                    // full coverage ends.
                    blockDCD *= GetDCDRemaining(_soilMoistureRate, monthlyDrainage) * decay;
                }

                //calculate daily DCD
                double dcdEffect = GetDCDEffect(monthlyTemperature[month], monthlyDrainage, _scenarioResources.NitrateInhibitor.LongTermFactor);
                dcdEffect = calcDCD(dcdEffect, applicationFactored, blockDCD);

                double dcdN2OEffect = GetDCDN2OEffect(_scenarioResources.NitrateInhibitor.LongTermFactor);
                dcdN2OEffect = calcDCD(dcdN2OEffect, applicationFactored, blockDCD);

                //allocate dcd to enterprises for leaching and n20
                AnimalDCDAllocation(month, dcdEffect, dcdN2OEffect);

                //If the the effect last no more than a week then allocate to fertiliser
                if (_block.FarmManager.NitrateInhibitor.NFertiliserAppliedWithinSevenDays)
                {
                    // Keeps the larger of the existing and the new value, so an overlapping
                    // application never lowers the fertiliser factor.
                    _block.FertiliserManager.RDCD[month] = Math.Max(_block.FertiliserManager.RDCD[month], dcdEffect);
                }

                // When decay has pushed the remaining fraction below zero, the loop stops after
                // that month's values are written. Later months keep whatever they held before.
                if (blockDCD < 0)
                {
                    break;
                }

                // Records the days consumed before the next month, which the partial-coverage
                // formula above subtracts.
                totalDays = days;
            }
        }

        /// <summary>
        /// Set block based soil conditions
        /// </summary>
        /// <param name="month"></param>
        private void SetBurnsData(MonthEnum month, Generic.Calendar.MonthDataDouble soilMoisture)
        {
            const double MAX_HOURS = 600;
            // Converts soil moisture into a ratio of 600. For example, 300 gives 0.5.
            _soilMoistureRate = soilMoisture[month] / MAX_HOURS;
        }

        /// <summary>
        /// Half-life in hours depends on the temperature 
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        private double GetDCDHalfLife(double temperature)
        {
            // 168 at 0 degrees, falling exponentially as temperature rises. It is about 72.5 at 10
            // degrees and about 20.6 at 25 degrees.
            return 168 * Math.Exp(-0.084 * temperature);
        }

        /// <summary>
        /// Proportion of dcd left after a month
        /// </summary>
        /// <param name="soilMoistureRate">Soil moisture in a ratio compared to 600 hours of dry soil. The drier the higher decomposition</param>
        /// <param name="monthlyDrainage">Monthly drainage</param>
        /// <returns></returns>
        private double GetDCDRemaining(double soilMoistureRate, double monthlyDrainage)
        {
            // Zero drainage returns a full 1, which avoids dividing by zero below.
            if (monthlyDrainage.IsZero())
            {
                return 1;
            }

            // Rate 0.5 and drainage 150 give 1 - e^-1 ≈ 0.63. More drainage lowers the result, and
            // a drier ratio raises it.
            return 1 - Math.Exp(-300 * soilMoistureRate / monthlyDrainage);
        }

        /// <summary>
        /// Calculate dcd effect on management units
        /// </summary>
        /// <param name="temperature">Monthly temperature</param>
        /// <param name="drainage">Management unit's monthly drainage</param>
        /// <returns></returns>
        private double GetDCDEffect(double temperature, double drainage, double longTermFactor)
        {
            double halfLife = GetDCDHalfLife(temperature);
            double remaining = GetDCDRemaining(_soilMoistureRate, drainage);
            // Example: half-life 72.5, remaining 0.63 and long-term factor 1 give 72.5 × 0.63 ×
            // 0.8 / 100 ≈ 0.37.
            return (halfLife * remaining) * 0.8 * longTermFactor / 100.0;
        }

        private double GetDCDN2OEffect(double longTermFactor)
        {
            // Depends only on the long-term factor, not on weather. A factor of 1 gives 0.7.
            return 70 * longTermFactor / 100.0;
        }

        #region Allocate DCD

        private void AnimalDCDAllocation(MonthEnum month, double dcdEffect, double dcdN2OEffect)
        {
            var enterprisesOnBlock = _block.EnterpriseManager;

            //allocate to animal eating enterprises
            foreach (Enterprise.EnterpriseOnBlock enterpriseOnBlock in enterprisesOnBlock)
            {
                // The farm path allocates only to enterprises flagged with DCD applied that also
                // eat pasture on this block.
                if (enterpriseOnBlock.Enterprise.DCDInhibitorApplied && enterpriseOnBlock.PercentageOfPastureConsumed > 0)
                {
                    AllocateEnterpriseDCD(month, enterpriseOnBlock, dcdEffect, dcdN2OEffect);
                }
            }
        }

        private void BlockDCDAllocation(MonthEnum month, double dcdEffect, double dcdN2OEffect)
        {
            // The block path allocates to every enterprise consuming pasture here, whatever its
            // DCD flag.
            foreach (Enterprise.EnterpriseOnBlock enterpriseOnBlock in _block.EnterpriseManager.Where(p => p.PercentageOfPastureConsumed > 0))
            {
                AllocateEnterpriseDCD(month, enterpriseOnBlock, dcdEffect, dcdN2OEffect);
            }
        }

        /// <summary>
        /// Keeps the monthly maximum per enterprise, so repeated applications and overlapping
        /// months keep the strongest factor, and this method never lowers a value.
        /// </summary>
        private void AllocateEnterpriseDCD(MonthEnum month, Enterprise.EnterpriseOnBlock enterpriseOnBlock, double dcdEffect, double dcdN2OEffect)
        {
            //take the largest
            if (dcdEffect > enterpriseOnBlock.DCDLeaching[month])
            {
                enterpriseOnBlock.DCDLeaching[month] = dcdEffect;
            }
            if (dcdN2OEffect > enterpriseOnBlock.DCDN20[month])
            {
                enterpriseOnBlock.DCDN20[month] = dcdN2OEffect;
            }
        }

        #endregion

        #endregion

    }
}
