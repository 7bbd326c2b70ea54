/*
 * Keeps the links between livestock enterprises and farm structures as a list of records, each
 * with an Enterprise, a Structure, a Rule and monthly PercentageOfEnterprise values. Most methods
 * are read-only LINQ filters that match on the runtime type of the structure or enterprise and on
 * the enterprise Id, and each returns a fresh list. AddCropDefoliation is the one method that
 * writes: it moves cut crop into the enterprise's supplement-consumed records and its digestion
 * totals. CreateParameterReport gathers each record's own report section into one builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Schema;
using TalbeVio.Supplements;
using TalbeVio.Farm.Structures;
using TalbeVio.Reports;

namespace TalbeVio.Enterprise
{
    class EnterpriseOnStructureManagement : List<EnterpriseOnStructure>
    {
        #region Report method

        /// <summary>
        /// Opens the "Stock management" section first, then adds each record's section to the same
        /// builder in list order. The value returned is the section that NewSection created.
        /// </summary>
        public Reports.ParametersSectionReportType CreateParameterReport()
        {
            var result = new ParameterReportBuilder();

            var mainSection = result.NewSection("Stock management");

            foreach (EnterpriseOnStructure item in this)
            {
                // create and add section
                ParametersSectionReportType section = item.CreateParameterReport();

                result.AddSection(section);
            }

            return mainSection;
        }

        #endregion

        #region Check methods

        /// <summary>
        /// True when at least one record's Enterprise is of type T or derives from it; false on an
        /// empty list.
        /// </summary>
        public bool IsEnterpriseOnStructure<T>()
        {
            return Exists(p => p.Enterprise is T);
        }

        #endregion

        #region Get methods

        /// <summary>
        /// Matches on Enterprise.Id only, so an enterprise with several structures yields several
        /// records, and no match gives an empty list.
        /// </summary>
        public List<EnterpriseOnStructure> GetByEnterprise(int enterpriseID)
        {
            var result = this.Where(record => record.Enterprise.Id == enterpriseID);

            return result.ToList();
        }

        public List<EnterpriseOnStructure> GetByEnterprise<T>()
        {
            var result = this.Where(record => record.Enterprise is T);

            return result.ToList();
        }

        public List<EnterpriseOnStructure> GetByStructure<T>()
        {
            var result = this.Where(record => record.Structure is T);

            return result.ToList();
        }

        /// <summary>
        /// Both conditions must hold, for example the WinteringPad records of one enterprise, as
        /// used by EnterpriseUsesWinteringPadOnly.
        /// </summary>
        public List<EnterpriseOnStructure> GetByStructure<T>(int enterpriseId)
        {
            var result = this.Where(record => record.Structure is T && record.Enterprise.Id == enterpriseId);

            return result.ToList();
        }

        #endregion

        #region Supplements

        public void AddCropDefoliation(MonthEnum month, LivestockEnterprise enterprise, DefoliationFateEnum destination, SupplementComponent supplement)
        {
            // First convert the raw crop supplement weight to eaten supplement weight - note that the AnalysisCut&Carry is already mulitpled by the proportion of crop cut
            SupplementDistribution supplementConsumed = enterprise.SupplementConsumed;
            SupplementComponentNonUtilised cutAndCarry = new SupplementComponentNonUtilised();

            // Only 85% of the supplied crop counts as eaten; the rest is booked further down as
            // unutilised nutrients.
            double proportionEnterpriseUsesCrop = .85;

            // Picks which cut-and-carry record of the enterprise receives the crop. For any other
            // destination the amounts go into the new local object created above and are not kept
            // on the enterprise.
            if (destination == DefoliationFateEnum.Feedpad) cutAndCarry = supplementConsumed.OnFeedPad.FromCropCutAndCarry;
            else if (destination == DefoliationFateEnum.Inshed) cutAndCarry = supplementConsumed.InShed.FromCropCutAndCarry; 
            else if (destination == DefoliationFateEnum.Winteringpadbarn) cutAndCarry = supplementConsumed.OnWinteringPad.FromCropCutAndCarry;

            cutAndCarry.Monthly[month].PlusEquals(supplement, proportionEnterpriseUsesCrop);

            // track supp levels going into animals per month...
            enterprise.CropWeightDigested += supplement.DryMatter * proportionEnterpriseUsesCrop * supplement.Digestibility;
            enterprise.CropWeightDigestedDryMatter += supplement.DryMatter * proportionEnterpriseUsesCrop;

            //Record the un-utilised proportion of the crop nutrients in the SupplementDistribution object
            double proportionWasted = 1.0 - proportionEnterpriseUsesCrop;
            foreach (NutrientEnum nutrientEnum in Enum.GetValues(typeof(NutrientEnum)))
            {
                cutAndCarry.UnUtilisedNutrients[nutrientEnum].Value += supplement.Nutrients[nutrientEnum].Value * proportionWasted;
            }
        }

        #endregion

        #region GetPercentageOfEnterprises

        /// <summary>
        /// Adds the month's percentages of every feed pad record for the enterprise, so two pads at
        /// 30 and 20 give 50; no matching record gives 0.
        /// </summary>
        public double GetPercentageOfEnterprisesOnFeedPad(MonthEnum month, int enterpriseId)
        {
            return this.Sum(p => p.Structure is Feedpad && p.Enterprise.Id == enterpriseId ? p.PercentageOfEnterprise[month] : 0);
        }

        public double GetPercentageOfEnterprisesInMilkingShed(MonthEnum month, int enterpriseId)
        {
            return this.Sum(p => p.Structure is InShedFeed && p.Enterprise.Id == enterpriseId ? p.PercentageOfEnterprise[month] : 0);
        }

        public double GetPercentageOfEnterprisesOnWinteringPad(MonthEnum month, int enterpriseId)
        {
            return this.Sum(p => p.Structure is WinteringPad && p.Enterprise.Id == enterpriseId ? p.PercentageOfEnterprise[month] : 0);
        }

        #endregion

        #region GetOnFeedPadInShed

        public List<EnterpriseOnStructure> GetOnFeedPadInShed()
        {
            var result = this.Where(record => record.Structure is Feedpad || record.Structure is InShedFeed);

            return result.ToList();
        }

        public List<EnterpriseOnStructure> GetInShed()
        {
            var result = this.Where(record => record.Structure is InShedFeed);

            return result.ToList();
        }

        /// <summary>
        /// Filters the in-shed list again by enterprise, so the result equals
        /// GetByStructure&lt;InShedFeed&gt;(enterpriseId).
        /// </summary>
        public List<EnterpriseOnStructure> GetInShed(int enterpriseId)
        {
            return GetInShed().Where(p => p.Enterprise.Id == enterpriseId).ToList();
        }

        public List<EnterpriseOnStructure> GetOnFeedPad()
        {
            var result = this.Where(record => record.Structure is Feedpad);

            return result.ToList();
        }

        /// <summary>
        /// Returns true as soon as one wintering-pad record of the enterprise has a
        /// WinteringPadRuleType rule with the supplemented-on-pads-only regime. Records whose rule
        /// is of another type are skipped, and an enterprise with no such records gives false.
        /// </summary>
        public bool EnterpriseUsesWinteringPadOnly(int enterpriseId)
        {
            var result = false;

            foreach (var winteringPadForEnterprise in this.GetByStructure<WinteringPad>(enterpriseId))
            {
                var winteringPad = winteringPadForEnterprise.Rule as WinteringPadRuleType;

                if (winteringPad != null && winteringPad.FeedingRegime == WinPadFeedingRegimeEnum.SupplementedOnPadsOnly)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        #endregion
    }
}
