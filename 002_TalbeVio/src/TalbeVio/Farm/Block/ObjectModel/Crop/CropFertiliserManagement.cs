/*
 * Keeps the fertiliser application rules that belong to one crop block and answers questions about
 * them: whether a crop has an application in a month, which lime products count for the base year,
 * and the label for each rule's parameter report. The constructor keeps only the rules whose
 * BlockID matches the block. SetIncorporated stores a flag from one application, and PlusEquals
 * reads that flag when it adds a nitrogen analysis. Because of this, SetIncorporated has to be
 * called for an application before its nitrogen is added, so that the separate incorporated total
 * gets the right amounts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    internal class CropFertiliserManagement : FertiliserManagement
    {
        /// <summary>
        /// Shared state between SetIncorporated and PlusEquals. Each SetIncorporated call
        /// overwrites it, so only the last application passed in decides where later additions go.
        /// </summary>
        private bool _isIncorporated;
        private NutrientNAnalysisMonth _analysisOfEncorporatedNitrogen;

        private readonly CropBlock _block;

        /// <summary>
        /// Built empty on first read, sized by the base class's Years. If the setter is given null,
        /// a fresh empty analysis is built on the next read.
        /// </summary>
        public NutrientNAnalysisMonth AnalysisOfIncorporatedNitrogen
        {
            get
            {
                if (_analysisOfEncorporatedNitrogen == null)
                {
                    _analysisOfEncorporatedNitrogen = new NutrientNAnalysisMonth(Years);
                }
                return _analysisOfEncorporatedNitrogen;
            }
            set
            {
                _analysisOfEncorporatedNitrogen = value;
            }
        }

        /// <summary>
        /// Starts with no rules, so IsFertiliserApplied is false and GetLimeApplication is empty
        /// until rules are added.
        /// </summary>
        public CropFertiliserManagement(BaseBlock blockOfLand)
            : this(blockOfLand, new List<FertiliserApplicationRuleType>())
        {
        }

        public CropFertiliserManagement(BaseBlock blockOfLand, List<FertiliserApplicationRuleType> fertliserRules)
            : base(CropYearData.CROP_YEARS)
        {
            // The `as` cast gives null for any block that is not a CropBlock. GetLimeApplication
            // and GetFertiliserParameterReport use _block without a check, so they need a
            // CropBlock.
            _block = blockOfLand as CropBlock;

            //Add Fertiliser Records for Current Crop
            foreach (var record in fertliserRules)
            {
                // Rules for other blocks are skipped, so one shared rule list can be passed to
                // every block's manager.
                if (record.BlockID == blockOfLand.Block.ID)
                {
                    RuleApplication.Add(record);
                }
            }
        }

        public override bool IsFertiliserApplied(int cropID, MonthEnum month)
        {
            // Only crop rules are considered. This is true if any crop rule for cropID lists the
            // month; an empty rule list gives false.
            return
                (from record in
                     RuleApplication.OfType<FertiliserCropApplicationRuleType>()
                     .Where(record => record.CropID == cropID && record.ListOfFertAppMonths.Exists(p => p.Month == month))
                 select record).Any();
        }

        public override void SetIncorporated(FertiliserApplicationMonthType application)
        {
            var cropApplication = application as FertiliserCropApplicationMonthType;
            // The application must be a crop month type, since the cast result is used without a
            // null check.
            _isIncorporated = cropApplication.NFertAppMethod == NitrogenFertAppMethodEnum.Incorporated;
        }

        public override List<TalbeVio.Schema.NutrientProductType> GetLimeApplication()
        {
            // Keeps rules whose product is lime and that are crop rules, then casts them to the
            // crop rule type.
            var result = from record in RuleApplication.Where(record =>
                              record.NutrientProduct is TalbeVio.Schema.LimeType && record is TalbeVio.Schema.FertiliserCropApplicationRuleType)
                          select record as TalbeVio.Schema.FertiliserCropApplicationRuleType;

            List<TalbeVio.Schema.NutrientProductType> products = new List<NutrientProductType>();

            foreach (var record in result)
            {
                // The product is added once for each month entry of a qualifying rule. A lime rule
                // with three months adds the same product three times; a rule with no months adds
                // nothing.
                foreach (FertiliserApplicationMonthType app in record.ListOfFertAppMonths)
                {
                    FertiliserCropApplicationMonthType app_ = (FertiliserCropApplicationMonthType)app;

                    // lime rates are not recorded explicitly in future years, but instead need to be recorded only in the current year
                    // - check for this here
                    if (IsCorrectYearPeriod(YearData.BASE_YEAR, record, _block.CropManager) == true)
                    {
                        products.Add(record.NutrientProduct);
                    }
                }
            }

            return products;
        }

        protected override ParametersSectionReportType GetFertiliserParameterReport(FertiliserModel model, FertiliserApplicationRuleType rule)
        {
            FertiliserCropApplicationRuleType cropRule = rule as FertiliserCropApplicationRuleType;
            // Rules that are not crop rules produce no report.
            if (cropRule == null)
            {
                return null;
            }

            // SingleOrDefault throws if two land-management entries share the crop ID. If none
            // match, crop is null, but the next line needs exactly one match.
            var crop = _block.CropManager.LandManagement.SingleOrDefault(p => p.CropDetail.ID == cropRule.CropID);

            string assessmentYear = string.Empty;
            if (crop.Year == _block.CropManager.IndexOfAssessmentYear)
            {
                assessmentYear = "Current assessment";
            }
            else
            {
                assessmentYear = "Previous assessment";
            }

            // The label becomes "Current assessment" or "Previous assessment", then " - ", then
            // the month list text built by CsvTrimBare from each entry's Month.
            var months = new CsvTrimBare<FertiliserApplicationMonthType>(rule.ListOfFertAppMonths, p => p.Month);

            return model.CreateParameterReport(assessmentYear + " - " + months.ToString());
        }

        protected override void PlusEquals(TalbeVio.Schema.NutrientProductTypeNutrientAnalysisNAnalysis add, int year, MonthEnum month)
        {
            // The amount always goes into the base totals. It goes into the incorporated per-year,
            // per-month total as well only when the last SetIncorporated call saw the incorporated
            // method.
            base.PlusEquals(add, year, month);

            if (IsIncorporated())
            {
                this.AnalysisOfIncorporatedNitrogen.Get(year, month).PlusEquals(add);
            }
        }

        protected bool IsIncorporated()
        {
            return _isIncorporated;
        }

        /// <summary>
        /// Check to see if entries in the source year (i+n) have corresponding counterparts in the destination (i)
        /// - in that crop and year (and therefore time index) are the same
        /// </summary>
        private bool IsCorrectYearPeriod(int year, FertiliserCropApplicationRuleType crop, CropManagement management)
        {
            // Returns true at the first rotation rule whose YearIndex equals year and that lists
            // the crop's ID. An empty rotation or no match returns false.
            foreach (CropRotationManagementRuleType rotationRule in management.CropRotation)
            {
                if (rotationRule.YearIndex == year)
                {
                    foreach (var rotationCrop in rotationRule.ListOfCropDetailMonths)
                    {
                        if (rotationCrop.ID == crop.CropID)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
