/*
 * Runs one crop block's rotation month by month and tracks where each nutrient goes. The
 * constructor loads this block's rotation rules into a grid of monthly land records. The
 * validation methods check each month's management option. CalculateProportionOfTotalUptake and
 * CalculateDefoliatonAdjustments then fill per-month uptake proportions and yield adjustments.
 * ApplyCropManagement reads those values as it walks the months with one PastureNutrients instance
 * that carries the standing crop forward, sending nutrients to residues, soil, animals,
 * supplements, exports and greenhouse tallies. Its reset at the start clears the accumulators but
 * not YieldAdjustments or SeedlingAdjustments, so defoliation adjustments worked out beforehand
 * still reach SetupCrop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Model;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Supplements;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Structures;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Logic for Crop Management rotation
    /// </summary>
    internal class CropManagement
    {
        #region "Private Member Variables"

        /// <summary>
        /// Block that owns this rotation, used for climate, soil, fertiliser, animals and
        /// farm-level totals. The constructor assigns it only after the grid is filled, so that
        /// loop uses its blockOfLand argument instead.
        /// </summary>
        private CropBlock _block;
        /// <summary>
        /// Rotation rules for this block only, ordered by Year; created on first use by
        /// CropRotation so it is never null when read.
        /// </summary>
        private List<CropRotationManagementRuleType> _rotation;
        /// <summary>
        /// Monthly land records for CROP_YEARS years, created on first use by LandManagement; every
        /// month-based calculation here reads and writes these records.
        /// </summary>
        private CropLandUsageManagement _landManagement;

        /// <summary>
        /// Nutrients from defoliations fed out on pastoral blocks in the assessment year, summed in
        /// AddCropRemovedDefoliation and replaced by ResetClassVariables.
        /// </summary>
        private CompositeNutrient _supplementDistributedToBlocks = new CompositeNutrient();
        /// <summary>
        /// Nutrients removed by non-grazing defoliation in the assessment year and not exported;
        /// export is 0 for these, so they add here in full.
        /// </summary>
        private CompositeNutrient _supplementRemoved = new CompositeNutrient();
        /// <summary>
        /// Nutrients removed by defoliation whose fate is Exported or Undefined in the assessment
        /// year.
        /// </summary>
        private CompositeNutrient _defoliationExported = new CompositeNutrient();
        /// <summary>
        /// Dry matter per greenhouse source (crop, export, enterprise) gathered during
        /// ApplyCropManagement.
        /// </summary>
        private GhGOnCropBlock _ghGEmissions = new GhGOnCropBlock();
        /// <summary>
        /// Total plant uptake per nutrient at the final month of the assessment year, written by
        /// ApplyEndUptake.
        /// </summary>
        private CompositeNutrient _endPlantNutrients = new CompositeNutrient();
        /// <summary>
        /// Total plant uptake per nutrient at the final month of a non-assessment year, written by
        /// ApplyEndUptake.
        /// </summary>
        private CompositeNutrient _startPlantNutrients = new CompositeNutrient();
        /// <summary>
        /// Per year and month nutrient uptake, sized to CROP_YEARS, filled by the growth steps of
        /// ApplyCropManagement.
        /// </summary>
        private YearDataNutrient _uptake = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Per year and month total nitrogen taken up by the standing crop.
        /// </summary>
        private CropYearData _totalUptakeOfNitrogen = new CropYearData();

        /// <summary>
        /// Written by CalculateDefoliatonAdjustments as a ratio. SetupCrop multiplies a sown crop's
        /// product, top and stover yields by it when it is above 0. ResetClassVariables leaves it
        /// untouched.
        /// </summary>
        public CropYearData YieldAdjustments = new CropYearData();
        /// <summary>
        /// Written by CalculateDefoliatonAdjustments as 2 minus the month's proportion left.
        /// SetupCrop divides residual stover by it when no product yield was entered.
        /// </summary>
        public CropYearData SeedlingAdjustments = new CropYearData();

        /// <summary>
        /// Residual stover nutrients when pasture was ploughed
        /// </summary>
        private static CompositeNutrient _initialPastureResidualStover = CompositeNutrient.Create(20, 4, 12, 1.5, 7, 3, 1, 0);

        /// <summary>
        /// Residual roots nutrients when pasture was ploughed
        /// </summary>
        private static CompositeNutrient _initialPastureResidualRoots = CompositeNutrient.Create(38, 4, 28, 2, 6, 2, 1.6, 0);

        /// <summary>
        /// Residual stover nutrients when annual rye grass was ploughed
        /// </summary>
        private static CompositeNutrient _initialRyeGrassResidualStover = CompositeNutrient.Create(25.8, 1.7, 24.1, 1.7, 1.7, 5.2, 0.2, 0);

        /// <summary>
        /// Residual roots nutrients when annual rye grass was ploughed
        /// </summary>
        private static CompositeNutrient _initialRyeGrassResidualRoots = CompositeNutrient.Create(7.8, 0.4, 7.2, 0.5, 0.2, 1.4, 0.6, 0);

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets SupplementDistributedToBlocks
        /// </summary>
        public CompositeNutrient SupplementDistributedToBlocks
        {
            // The private setters let ResetClassVariables swap in fresh accumulators; a caller
            // still holding an earlier instance keeps the old totals.
            get { return this._supplementDistributedToBlocks; }
            private set { this._supplementDistributedToBlocks = value; }
        }

        /// <summary>
        /// Gets SupplementRemoved
        /// </summary>
        public CompositeNutrient SupplementRemoved
        {
            get { return this._supplementRemoved; }
            private set { this._supplementRemoved = value; }
        }

        /// <summary>
        /// Gets DefoliationExported
        /// </summary>
        public CompositeNutrient DefoliationExported
        {
            get { return this._defoliationExported; }
            private set { this._defoliationExported = value; }
        }

        /// <summary>
        /// Gets YieldEmissionsGHG
        /// </summary>
        public GhGOnCropBlock YieldEmissionsGHG
        {
            // The public setter allows replacing the emissions record, and ResetClassVariables
            // replaces it at the start of every ApplyCropManagement run.
            get { return this._ghGEmissions; }
            set { this._ghGEmissions = value; }
        }

        /// <summary>
        /// Gets AssessmentEndPlantNutrients
        /// </summary>
        public CompositeNutrient AssessmentEndPlantNutrients
        {
            get { return this._endPlantNutrients; }
            private set { this._endPlantNutrients = value; }
        }

        /// <summary>
        /// Gets AssessmentStartPlantNutrients
        /// </summary>
        public CompositeNutrient AssessmentStartPlantNutrients
        {
            get { return this._startPlantNutrients; }
            private set { this._startPlantNutrients = value; }
        }

        /// <summary>
        /// Gets Uptake
        /// </summary>
        public YearDataNutrient Uptake
        {
            get { return this._uptake; }
            private set { this._uptake = value; }
        }

        /// <summary>
        /// Gets TotalNitrogenUptake
        /// </summary>
        public CropYearData TotalNitrogenUptake
        {
            get { return this._totalUptakeOfNitrogen; }
            private set { this._totalUptakeOfNitrogen = value; }
        }

        /// <summary>
        /// Gets IndexOfFirstYearData
        /// </summary>
        public int IndexOfFirstYearData
        {
            // Highest year index in the grid. With Years = 2 this is 1, the year that
            // IsCurrentAssessmentYear does not treat as the assessment year (that year is index
            // 0).
            get { return this.LandManagement.Years - 1; }
        }

        /// <summary>
        /// Gets IndexOfAssessmentYear
        /// </summary>
        public int IndexOfAssessmentYear
        {
            // Comes from the block itself; SetupPastureNutrientConcentrations uses it to pick the
            // soil moisture year.
            get { return this._block.Block.IndexOfAssessmentYear; }
        }

        /// <summary>
        /// Gets CropRotation
        /// </summary>
        public List<CropRotationManagementRuleType> CropRotation
        {
            get
            {
                // Lazy creation means the constructor and later readers can add and loop without a
                // null check.
                if (this._rotation == null)
                {
                    this._rotation = new List<CropRotationManagementRuleType>();
                }

                return this._rotation;
            }
        }

        /// <summary>
        /// Gets PriorUsageOfLand
        /// </summary>
        public CropLandUsage PriorUsageOfLand
        {
            // This is the record ApplyCropManagement sets up as the starting crop or pasture, and
            // the value previousMonth starts from in CalculateProportionOfTotalUptake.
            get { return this.LandManagement.PriorLandUsage; }
        }

        /// <summary>
        /// Gets LandManagement
        /// </summary>
        public CropLandUsageManagement LandManagement
        {
            get
            {
                // Created on first use with CROP_YEARS years, so the constructor's first Get call
                // builds the grid.
                if (this._landManagement == null)
                {
                    this._landManagement = new CropLandUsageManagement(CropYearData.CROP_YEARS);
                }

                return this._landManagement;
            }
        }

        #endregion

        #region "Constructor and Initialisation"

        /// <summary>
        /// Initializes a new instance of the CropManagement class.
        /// </summary>
        /// <param name="blockOfLand">Block on which the crop data are attached</param>
        public CropManagement(CropBlock blockOfLand)
            : this( blockOfLand, new List<CropRotationManagementRuleType>(), MonthEnum.December )
        {
        }

        /// <summary>
        /// Initializes a new instance of the CropManagement class.
        /// </summary>
        /// <param name="blockOfLand">Block on which the crop data are attached</param>
        /// <param name="rotation">Rotation on which to run</param>
        /// <param name="finalMonth">Final month of the assessment</param>
        public CropManagement(CropBlock blockOfLand, List<CropRotationManagementRuleType> rotation, MonthEnum finalMonth)
        {
            // Keeps only this block's rules, in Year order, and copies them into a list before
            // looping. A null rotation makes the LINQ call throw, so callers must pass a list even
            // when it is empty, as the one-argument constructor does.
            foreach (CropRotationManagementRuleType cropRotation in rotation.Where((record) => { return record.BlockID == blockOfLand.Block.ID; }).OrderBy((record) => { return record.Year; }).ToList())
            {
                if (cropRotation.BlockID == blockOfLand.Block.ID)
                {
                    // Rules are stored in Year order, which FindYearOfAssessment and
                    // FindManagementPolicy rely on when they return the first match.
                    this.CropRotation.Add( cropRotation );
                    // Each month's detail goes into the grid cell for its YearIndex and month.
                    // When two rules share a YearIndex and month, the later one in Year order
                    // overwrites the earlier one.
                    foreach (CropDetailMonthType cropDetail in cropRotation.ListOfCropDetailMonths)
                    {
                        this.LandManagement.Get(cropRotation.YearIndex, cropDetail.Month).CropDetail = cropDetail;
                    }
                }
            }
            // The final month is applied only after every detail is in place; the one-argument
            // constructor passes December.
            this.LandManagement.ApplyFinalMonth( finalMonth );
            this._block = blockOfLand;
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Adds the dung deposited by the ruminates on the farm
        /// </summary>
        public void AddAnimalDungOnFarm()
        {
            // Every monthly record gets dung from every enterprise movement on the block. Dung is
            // looked up by calendar month only, so the same month in each year receives the same
            // amounts.
            foreach (CropLandUsage land in this.LandManagement)
            {
                foreach (BlockEnterprise item in this._block.EnterpriseMovement)
                {
                    // AddAnimalDung adds the dung to this month's residual stover and raises
                    // KoStover by 0.2 times its nitrogen.
                    this.AddAnimalDung( land, item.DungDeposited[land.Month]);
                }
            }
        }

        /// <summary>
        /// Indicates if the crop detail occur in the final year and final month
        /// </summary>
        /// <param name="land">Land data for the month</param>
        /// <returns>true if the crop detail is in the final month and year</returns>
        public bool IsFinalMonthOfAssessment(CropLandUsage land)
        {
            // True only for index 0 together with the grid's FinalMonth, for example December of
            // year 0 with the default constructor.
            return this.IsCurrentAssessmentYear(land.Year) && this.LandManagement.FinalMonth == land.Month;
        }

        /// <summary>
        /// Indicates if the current year is the final year
        /// </summary>
        /// <param name="year">Year to test</param>
        /// <returns>true if year should be final year of assessment</returns>
        public bool IsCurrentAssessmentYear(int year)
        {
            // Year index 0 counts as the assessment year; every other index is treated as a
            // non-assessment year throughout this class.
            return year == 0;
        }

        /// <summary>
        /// Indicates if the current year is the final year for a crop
        /// </summary>
        /// <param name="cropID">Crop to determine the final year from</param>
        /// <returns>true if crop occurs in final year</returns>
        public bool IsCurrentYearOfAssessment(int cropID)
        {
            // A crop ID not found in the rotation gives year 0 from FindYearOfAssessment, so this
            // returns true for unknown crops.
            return this.IsCurrentAssessmentYear(this.FindYearOfAssessment(cropID));
        }

        /// <summary>
        /// Indicates if the crop ID is in the crop rotation and determines the year of assessment
        /// </summary>
        /// <param name="cropID">ID of the crop/pasture assigned to a year</param>
        /// <returns>The year index the crop ID occurs in or 0</returns>
        public int FindYearOfAssessment(int cropID)
        {
            // Starts at 0 so a missing ID reports the assessment year rather than failing.
            int yearOfAssessment = 0;
            foreach (CropRotationManagementRuleType cropRotation in this.CropRotation)
            {
                foreach (CropDetailMonthType cropDetail in cropRotation.ListOfCropDetailMonths)
                {
                    if (cropDetail.ID == cropID)
                    {
                        // Returns the first match in Year order, so a crop ID used in several
                        // years reports only the earliest rule.
                        return cropRotation.YearIndex;
                    }
                }
            }

            return yearOfAssessment;
        }

        /// <summary>
        /// Find the first occurance of a crop type
        /// </summary>
        /// <param name="management">management option to find</param>
        /// <returns>First month land data or null for not found</returns>
        public CropLandUsage FindFirstOccuranceOf(CropManagementEnum management)
        {
            // Searches in the grid's enumeration order and stops at the first month whose
            // management option matches.
            foreach (CropLandUsage land in this.LandManagement)
            {
                if (land.CropDetail.ManagementOption == management)
                {
                    return land;
                }
            }

            // Null means no month uses that option; callers must check before use.
            return null;
        }

        /// <summary>
        /// Finds the first crop management detail for the specified year and month
        /// </summary>
        /// <param name="year">Year Index to find crop rotation</param>
        /// <param name="month">Month to find crop deatil</param>
        /// <returns>Crop setting</returns>
        public CropDetailMonthType FindManagementPolicy(int year, MonthEnum month)
        {
            // Only rules whose YearIndex matches are searched, and the first detail with the month
            // wins.
            foreach (CropRotationManagementRuleType cropRotation in this.CropRotation)
            {
                if (cropRotation.YearIndex == year)
                {
                    foreach (CropDetailMonthType cropDetail in cropRotation.ListOfCropDetailMonths)
                    {
                        if (cropDetail.Month == month)
                        {
                            return cropDetail;
                        }
                    }
                }
            }

            // An empty detail is returned instead of null, so callers can read it directly; they
            // cannot tell "not set" from a blank setting.
            return new CropDetailMonthType();
        }

        /// <summary>
        /// Determines if crop type is allowed
        /// </summary>
        /// <param name="usage">Crop used in month</param>
        /// <returns>True if crop is allowed to be harvested</returns>
        public bool IsCropHarvestAllowed(CropLandUsage usage)
        {
            // Swedes are accepted before the category lookup, so the category test below never
            // rejects them.
            if (usage.CropUsed == CropSeqNumEnum.Swedes)
            {
                return true;
            }

            // Fallow and grazed states have no crop to harvest and are refused without reading
            // crop data.
            if (usage.CropUsed == CropSeqNumEnum.Fallow || usage.CropUsed == CropSeqNumEnum.Grazed || usage.CropUsed == CropSeqNumEnum.Cultivatedfallow)
            {
                return false;
            }

            // The crop table stores the category as a number, cast here to the enum.
            CropCategoriesEnum reference = (CropCategoriesEnum)CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_Category);
            // Harvest is allowed for any category except fodder, forages, green manure and
            // pasture, which are removed by defoliation or ploughed in instead.
            return reference != CropCategoriesEnum.Fodder && reference != CropCategoriesEnum.Forages && reference != CropCategoriesEnum.GreenManure && !(reference == CropCategoriesEnum.Pasture);
        }

        /// <summary>
        /// Determines if crop detail is allowed given the month data.
        /// </summary>
        /// <param name="land">Information for the current land usage</param>
        /// <param name="errorMessage">Error message if false</param>
        /// <returns>true if crop detail is allowed; otherwise false with an error message. </returns>
        public bool IsLandUsageAllowed(CropLandUsage land, out string errorMessage)
        {
            // Defaults to allowed with an empty message; only the branch for this month's
            // management option can change that.
            errorMessage = string.Empty;
            bool isAllowed = true;

            if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
            {
                // Only sowing into Grazedpasture is checked; sowing any other crop is always
                // allowed.
                bool isInitialCrop = land.CropUsed == CropSeqNumEnum.Grazedpasture;

                if (isInitialCrop)
                {
                    CropLandUsage priorLandUsage = this.LandManagement.Previous(land);
                    bool isPriorCropGrazed = priorLandUsage.IsCropGrazed();
                    // Whether the prior month is the final month of the assessment decides if a
                    // pasture or fallow phase would run straight into another one.
                    bool isFinalMonth = this.IsFinalMonthOfAssessment(priorLandUsage);

                    if (isPriorCropGrazed)
                    {
                        // Rejected only when the prior month is grazed, is the final month of the
                        // assessment, and the block does not allow initial grazing.
                        if (isFinalMonth && !this._block.InitialGrazingAlwaysAllowed)
                        {
                            isAllowed = false;
                            errorMessage = string.Format("There must be a crop between 2 pasture/fallow phases for {0}", land.Month);
                        }
                    }
                }
            }
            else if (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
            {
                // A crop allows defoliation when the Crop_AllowDefol value in the table is exactly
                // 1.
                Func<CropLandUsage, bool> lambda = (CropLandUsage usage) =>
                {
                    return (CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_AllowDefol) == 1);
                };

                isAllowed = lambda.Invoke(land);
                if (!isAllowed)
                {
                    errorMessage = string.Format("Defoliation is not allowed for {0}", land.Month);
                    // Indices start at 1 (CalculateDefoliatonAdjustments subtracts 1 to index its
                    // array), so Index above 1 means a previous month exists to inspect.
                    if (land.Index > 1)
                    {
                        CropLandUsage priorLandUsage = this.LandManagement.Previous(land);
                        bool isPriorAllowed = lambda.Invoke(priorLandUsage);
                        // The message gets a clause saying the previous month allowed defoliation
                        // and was a final harvest, which explains why this month can no longer be
                        // defoliated.
                        if (isPriorAllowed && priorLandUsage.CropDetail.CropDefoliationGrazing.FinalHarvest)
                        {
                            errorMessage = string.Format("{0} when the previous month is final harvest", errorMessage);
                        }
                    }
                }
            }
            else if (land.CropDetail.ManagementOption == CropManagementEnum.Cropharvest)
            {
                // Harvest validity depends only on the crop in use, through IsCropHarvestAllowed.
                isAllowed = this.IsCropHarvestAllowed(land);

                if (!isAllowed)
                {
                    errorMessage = string.Format("Crop harvest is not allowed for {0}", land.Month);
                }
            }
            else if (land.CropDetail.ManagementOption == CropManagementEnum.Endcrop && !this.IsEndCropAllowed(land, out errorMessage))
            {
                // The && only calls IsEndCropAllowed when the option is Endcrop, and that call
                // supplies the message through its out parameter.
                isAllowed = false;
            }
            else if (land.CropDetail.ManagementOption == CropManagementEnum.Enduptake && !this.IsEndUptakeAllowed(land, out errorMessage))
            {
                // As for Endcrop, IsEndUptakeAllowed runs only for Enduptake months and sets the
                // message.
                isAllowed = false;
            }

            return isAllowed;
        }

        /// <summary>
        /// Determines if End Crop is allowed
        /// </summary>
        /// <param name="usage">Land Usage</param>
        /// <param name="errorMessage">Error Message if end crop is not allowed</param>
        /// <returns>True if end crop is allowed</returns>
        public bool IsEndCropAllowed(CropLandUsage usage, out string errorMessage)
        {
            // The result comes from whether a message was written, so any new rejection only needs
            // to set errorMessage.
            errorMessage = string.Empty;

            // End crop is refused only in the two fallow states; every other crop is accepted.
            if (usage.CropUsed == CropSeqNumEnum.Cultivatedfallow || usage.CropUsed == CropSeqNumEnum.Grazed)
            {
                errorMessage = string.Format("End crop can not occur during a fallow period in {0}", usage.Month);
            }

            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Determines if End Uptake is allowed
        /// </summary>
        /// <param name="usage">Land Usage</param>
        /// <param name="errorMessage">Error Message if end uptake is not allowed</param>
        /// <returns>True if end uptake is allowed</returns>
        public bool IsEndUptakeAllowed(CropLandUsage usage, out string errorMessage)
        {
            errorMessage = string.Empty;

            // Tests run in order and the first matching group sets the message: fallow first, then
            // pasture-like phases, then cut and carry.
            if (usage.CropUsed == CropSeqNumEnum.Cultivatedfallow || usage.CropUsed == CropSeqNumEnum.Grazed)
            {
                errorMessage = string.Format("End uptake can not occur during a fallow period in {0}", usage.Month);
            }
            else if (usage.CropUsed == CropSeqNumEnum.Grazedpasture || usage.CropUsed == CropSeqNumEnum.Fallow || usage.CropUsed == CropSeqNumEnum.Regrowthseedclover || usage.CropUsed == CropSeqNumEnum.Regrowthseedryegrass)
            {
                errorMessage = string.Format("End uptake can not occur during a pasture phase in {0}", usage.Month);
            }
            else if (usage.CropUsed == CropSeqNumEnum.Cutandcarry || usage.CropUsed == CropSeqNumEnum.Cutandcarry)
            {
                errorMessage = string.Format("End uptake can not occur during a seed crop re-growth in {0}", usage.Month);
            }

            // An empty message means end uptake is allowed.
            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Calculates the proportion of uptake of crop demand and its ability to supply a final defoliation month
        /// </summary>
        public void CalculateProportionOfTotalUptake()
        {
            // Countdown of months to leave unchanged after a look-ahead. Setting it to 2 skips the
            // next month, because it drops to 1 at the end of this month and to 0 at the end of
            // the next.
            int monthFindPostDefol = 0;
            // Set once an Enduptake month after a completed crop has been handled; it stops a
            // second adjustment until a new crop starts at MonthsAfterCropSowen 0.
            bool isPostDefolEndUptake = false;
            // Starts at the prior-usage record, so the first month compares against the starting
            // crop's proportion.
            CropLandUsage previousMonth = this.PriorUsageOfLand;
            // Number of monthly records, not years; used below to keep look-ahead indices inside
            // the grid.
            int years = this.LandManagement.Count();
            double temporaryUptake = 0.0;

            foreach (CropLandUsage current in this.LandManagement)
            {
                if (monthFindPostDefol == 0)
                {
                    // Zero months since sowing means no crop is growing, so the proportion is 0
                    // and the end-uptake flag clears for the next crop.
                    if (current.MonthsAfterCropSowen == 0)
                    {
                        current.ProportionOfTotalUptake = 0;
                        isPostDefolEndUptake = false;
                    }
                    else if (current.DefoliationThermalTime > 0)
                    {
                        // Months with defoliation thermal time use the defoliation curve, whose
                        // midpoint and width shrink with the proportion left.
                        current.ProportionOfTotalUptake = this.GetProportionOfUptakeDemandDefoliation(current);
                    }
                    else
                    {
                        current.ProportionOfTotalUptake = this.GetProportionOfUptakeDemand(current);
                    }

                    // Values above 0.95 are rounded up to 1 so a nearly finished crop counts as
                    // complete in the ==1.0 tests below; for example 0.97 becomes 1.
                    if (current.ProportionOfTotalUptake > 0.95)
                    {
                        current.ProportionOfTotalUptake = 1;
                    }

                    // At a final defoliation with partial uptake, this month and the earlier
                    // months of the same crop are divided by this month's value, so the crop
                    // completes here. For example, with 0.8 now, this month becomes 1 and an
                    // earlier 0.4 becomes 0.5.
                    if (current.IsFinalDefoliation)
                    {
                        temporaryUptake = current.ProportionOfTotalUptake;
                        if (temporaryUptake > 0.0 && temporaryUptake < 1.0)
                        {
                            // Walks back from this month until the prior-usage record, or stops
                            // after rescaling the Cropsown month of this crop. The current month
                            // is always rescaled, even if it is itself the sowing month.
                            for (CropLandUsage tempCalc = current; !tempCalc.IsDefinedForPriorUsage; tempCalc = this.LandManagement.Previous(tempCalc))
                            {
                                tempCalc.ProportionOfTotalUptake /= temporaryUptake;
                                if (current.Index != tempCalc.Index && tempCalc.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Two complete months in a row mean the crop has finished. The code then looks
                    // ahead two months, then one, for an Enduptake option to rescale uptake
                    // toward.
                    if (previousMonth.ProportionOfTotalUptake == 1.0 && current.ProportionOfTotalUptake == 1.0 && !isPostDefolEndUptake)
                    {
                        int monthToLookFrom = 0;
                        // Looking two months ahead is only done while that month still lies inside
                        // the grid.
                        if (current.Index < years - 2)
                        {
                            monthFindPostDefol = 2;
                            isPostDefolEndUptake = this.LandManagement.Get(current.Index + monthFindPostDefol).CropDetail.ManagementOption == CropManagementEnum.Enduptake;
                            monthToLookFrom = current.Index + monthFindPostDefol;
                        }

                        // If nothing was found two months ahead, the month right after is checked;
                        // this resets the countdown to 1, so no month is skipped.
                        if (!isPostDefolEndUptake && current.Index < years - 1)
                        {
                            monthFindPostDefol = 1;
                            isPostDefolEndUptake = this.LandManagement.Get(current.Index + monthFindPostDefol).CropDetail.ManagementOption == CropManagementEnum.Enduptake;
                            monthToLookFrom = current.Index + monthFindPostDefol;
                        }

                        if (isPostDefolEndUptake)
                        {
                            // AdjustProportionOfUptake rewrites proportions from the Enduptake
                            // month back to this crop's sowing month.
                            this.AdjustProportionOfUptake(current, monthToLookFrom);
                        }
                        else
                        {
                            // Without a later Enduptake, this month and the following months that
                            // have no management option are marked NoUptake at proportion 1,
                            // stopping at the first month with an option. If this month has an
                            // option itself, nothing is marked.
                            foreach (CropLandUsage land in this.LandManagement)
                            {
                                if (land.Index >= current.Index)
                                {
                                    if (land.CropDetail.ManagementOption != CropManagementEnum.Undefined)
                                    {
                                        break;
                                    }

                                    land.NoUptake = true;
                                    land.ProportionOfTotalUptake = 1;
                                }
                            }
                        }
                    }
                }

                previousMonth = current;
                // Counts the skip down by one per month and never below 0.
                monthFindPostDefol = Math.Max(monthFindPostDefol - 1, 0);
            }
        }

        /// <summary>
        /// Calculate the proportion of biomass left by the defoliation months
        /// </summary>
        public void CalculateDefoliatonAdjustments()
        {
            // One slot per month plus a spare, so the last month can read slot Index without going
            // out of range; each month is stored at Index - 1.
            double[] defoliatonProportionLeft = new double[this.LandManagement.Years * CalendarHelper.MONTHS_IN_YEAR + 1];
            int tempIndex = this.LandManagement.Years * CalendarHelper.MONTHS_IN_YEAR;
            bool isFirst = true;
            CropLandUsage previousMonth = null;
            // Walks the months from last to first so each month can copy the value of the month
            // after it.
            foreach (CropLandUsage current in this.LandManagement.Reverse())
            {
                tempIndex = current.Index - 1;
                // A month with its own defoliation stores its proportion left only when the
                // following slot is still 0, so a later defoliation in the same run is not
                // overwritten.
                if (current.DefoliationThermalTime > 0.0 && defoliatonProportionLeft[tempIndex + 1] == 0)
                {
                    defoliatonProportionLeft[tempIndex] = current.DefoliationProportionLeft;
                }
                else if (!isFirst)
                {
                    // Other months carry the following month's value back, spreading a
                    // defoliation's proportion left across the months before it; the very last
                    // month has no following month to copy.
                    defoliatonProportionLeft[tempIndex] = defoliatonProportionLeft[tempIndex + 1];
                }

                if (!isFirst && current.CropUsed != previousMonth.CropUsed && current.DefoliationThermalTime == 0)
                {
                    // Where the crop changes between this month and the next and there is no
                    // defoliation here, the value is cleared so one crop's defoliation does not
                    // spread into the crop before it.
                    defoliatonProportionLeft[tempIndex] = 0;
                }

                if (current.DefoliationThermalTime == 0 && defoliatonProportionLeft[tempIndex] > 0.0)
                {
                    // Months with no defoliation of their own that are covered by a later
                    // defoliation get a proportion left of 1.
                    current.DefoliationProportionLeft = 1;
                }

                isFirst = false;
                previousMonth = current;
            }

            // The forward pass reads the array from slot 1, one slot per month in enumeration
            // order.
            tempIndex = 1;
            foreach (CropLandUsage current in this.LandManagement)
            {
                if (current.DefoliationProportionLeft > 0)
                {
                    // Yield adjustment is (2 - stored value) / (2 - month's own proportion left).
                    // With 0.6 stored and an own value of 1, it is 1.4 / 1 = 1.4. When both are
                    // 0.6, it is 1.
                    this.YieldAdjustments[current.Year][current.Month] = (2 - defoliatonProportionLeft[tempIndex]) / (2 - current.DefoliationProportionLeft);
                    this.SeedlingAdjustments[current.Year][current.Month] = 2 - current.DefoliationProportionLeft;
                }
                else
                {
                    // Months with no proportion left get 0, which SetupCrop reads as no adjustment
                    // because it only applies values above 0.
                    this.YieldAdjustments[current.Year][current.Month] = 0;
                    this.SeedlingAdjustments[current.Year][current.Month] = 0;
                }

                tempIndex++;
            }
        }

        /// <summary>
        /// Gets the proportion of total uptake from the crop thermal time and its coefficients a and b
        /// </summary>
        /// <param name="usage">Land Usage properties</param>
        /// <returns>Proportion of total nutrient uptake</returns>
        public double GetProportionOfUptakeDemandDefoliation(CropLandUsage usage)
        {
            // Without defoliation thermal time this returns 0 and the crop table is not read.
            if (usage.DefoliationThermalTime > 0)
            {
                double a = CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_Xo_Biomass);
                double b = CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_b_Biomass);

                // Logistic curve with midpoint 0.75 × a × proportion left and width b × proportion
                // left. When thermal time equals that midpoint the exponent is 0 and the result is
                // 0.5.
                return 1 / (1 + Math.Exp(-((usage.DefoliationThermalTime - a * usage.DefoliationProportionLeft * 0.75) / (b * usage.DefoliationProportionLeft))));
            }

            return 0;
        }

        /// <summary>
        /// Gets the proportion of total uptake from the crop thermal time and its coefficients a and b
        /// </summary>
        /// <param name="usage">Crop used</param>
        /// <returns>Proportion of eventual uptake</returns>
        public double GetProportionOfUptakeDemand(CropLandUsage usage)
        {
            // Fallow, pasture, annual ryegrass and cut-and-carry states get 0 here. The
            // pasture-like ones grow through GrowingPastureType in ApplyCropManagement, and
            // CalculateMonthlyUptake gives the fallow states no uptake.
            if (new CropSeqNumEnum[]{ CropSeqNumEnum.Cultivatedfallow , CropSeqNumEnum.Fallow, CropSeqNumEnum.Grazed, CropSeqNumEnum.Cutandcarry,
                CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Annualryegrass, CropSeqNumEnum.Grazedpasture, CropSeqNumEnum.Regrowthseedclover, CropSeqNumEnum.Regrowthseedryegrass }.Contains( usage.CropUsed ))
            {
                return 0;
            }

            // NoUptake months, marked after a finished crop, count as fully taken up.
            if (usage.NoUptake)
            {
                return 1;
            }

            if (usage.CropUsed != CropSeqNumEnum.Undefined)
            {
                double a = CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_Xo_Biomass);
                double b = CropData.GetCropData(usage.CropUsed, CropDataEnum.Crop_b_Biomass);

                // Logistic curve of thermal time with midpoint a and width b. At thermal time a
                // the result is 0.5; at a + b it is about 0.73.
                return 1 / (1 + Math.Exp(-((usage.ThermalTime - a) / b)));
            }

            return 0;
        }

        /// <summary>
        /// Determines if the crop is a type of fodder
        /// </summary>
        /// <param name="land">Crop on land</param>
        /// <returns>True if it is or false if it is not a typeof fodder</returns>
        public static bool IsTypeOfFodderCrop(CropLandUsage land)
        {
            // Delegates to the crop-type overload using the month's crop.
            return IsTypeOfFodderCrop(land.CropUsed);
        }

        /// <summary>
        /// Determines if the crop is a type of fodder
        /// </summary>
        /// <param name="cropType">Crop type</param>
        /// <returns>True if it is or false if it is not a typeof fodder</returns>
        public static bool IsTypeOfFodderCrop(CropSeqNumEnum cropType)
        {
            // Five crop types count as fodder; other crops are not, whatever their table category.
            return cropType == CropSeqNumEnum.Forageoatsautumn || cropType == CropSeqNumEnum.Kale || cropType == CropSeqNumEnum.Maizesilage || cropType == CropSeqNumEnum.Forageoatsspring || cropType == CropSeqNumEnum.Foragebarleyspring;
        }

        /// <summary>
        /// Checks if the land month is a grazing phase
        /// </summary>
        /// <param name="land">Land month data</param>
        /// <returns>True if crop from pasture; otherwise false</returns>
        public bool IsCropFromPasture(CropLandUsage land)
        {
            // Grazedpasture and the two regrowth seed states are the pasture phases that sowing
            // sets up through GrowingPasturePrepare.
            return land.CropUsed == CropSeqNumEnum.Grazedpasture || land.CropUsed == CropSeqNumEnum.Regrowthseedclover || land.CropUsed == CropSeqNumEnum.Regrowthseedryegrass;
        }

        /// <summary>
        /// Apply crop management rules for every month of a block
        /// </summary>
        /// <param name="waterTranspirationLoss">Block's water transpiration</param>
        /// <param name="waterEvaporationLoss">Block's water evaporation</param>
        /// <param name="soilMoisture">Monthly soil moisture</param>
        /// <param name="soilWater">Soil water parameters</param>
        public void ApplyCropManagement(CropYearData waterTranspirationLoss, CropYearData waterEvaporationLoss, CropYearData soilMoisture, SoilWaterContentArgs soilWater)
        {
            //clean calculated vars
            this.ResetClassVariables();

            // The starting stock mix and its utilisation come from the prior-usage record and stay
            // in use until a sowing or defoliation picks new values.
            EnterpriseOnBlockManagement animals = this._block.GetPercentageOfStockUnits( this.PriorUsageOfLand );
            double utilisation = animals.GetPastureUtilisation( 0 );

            // Energy of the starting crop, using the first year's record at the final month; for
            // fallow, annual ryegrass and cut and carry the region's monthly value is used instead
            // of the crop table.
            double metabolicEnergy = this.GetMetabolisableEnergyFromCode(this.PriorUsageOfLand.CropUsed, this.LandManagement.Get(this.IndexOfFirstYearData, this.LandManagement.FinalMonth));
            // Starting temperature factor taken from the final month's temperature.
            double fTemp = this._block.Climate.GetFTemp(this._block.Climate.MonthlyTemperature[this.LandManagement.FinalMonth]);

            // Field capacity is passed on to SetupPastureNutrientConcentrations under this
            // variable name.
            double fuelCapacity = soilWater.FieldCapacity;
            double wiltingPoint = soilWater.WiltingPoint;
            double fMoisture = 0;
            // Residue treatment carries over until a sowing sets a new one or a crop end clears it
            // to Undefined.
            CropResiduesEnum residualTreatment = CropResiduesEnum.Retained;
            PastureNutrients pasture = new PastureNutrients();
            CompositeNutrient nutrientConcentration = new CompositeNutrient();
            MonthDataDouble assessmentMonthlyNitrogen = new MonthDataDouble();

            this.LandManagement.Last();
            CropCategoriesEnum cate = CropCategoriesEnum.Undefined;

            // The variables below carry state from month to month: defoliationYield is the
            // per-defoliation or monthly growth amount, defoliationsLeft counts remaining fodder
            // or forage cuts, and the method and fate apply to later grazing and defoliation.
            double wetWeight = 0.0;
            double defoliationYield = 0.0;
            double defoliationsLeft = 0.0;
            double nitrogenCurrent = 0.0;
            double nitrogenPrevious = 0.0;
            double cropWetWeight = 0.0;
            double waterLoss = 0.0;
            DefoliationMethodEnum defoliationMethod = DefoliationMethodEnum.Undefined;
            DefoliationFateEnum defoliationFate = DefoliationFateEnum.Exported;

            // Returns soil-based nutrient concentrations and fills the monthly nitrogen
            // concentration that pasture growth reads for each month.
            nutrientConcentration = this.SetupPastureNutrientConcentrations(soilMoisture, fuelCapacity, animals, ref assessmentMonthlyNitrogen);             // nutrientConcentration = soil concentrations

            double initialTopYield;

            #region "Starting Crop/Pasture Setup"

            // A fallow start is set up as pasture with no top and 1000 kg residue, given one
            // month's growth, and then ploughed in.
            if (this.PriorUsageOfLand.CropUsed == CropSeqNumEnum.Fallow)
            {
                wetWeight = 1000;
                initialTopYield = 0;
                pasture = this.GrowingPasturePrepare( pasture, initialTopYield, wetWeight, nutrientConcentration);
                waterLoss = waterTranspirationLoss[this.IndexOfFirstYearData][this.LandManagement.StartMonth] + waterEvaporationLoss[this.IndexOfFirstYearData][this.LandManagement.StartMonth];
                // Moisture factor is half the ratio of water loss to PET plus half the available
                // water fraction. For example, a loss of 60 against PET 80 gives 0.375 for the
                // first half.
                fMoisture = waterLoss / this._block.Climate.MonthlyPET[this.LandManagement.FinalMonth] * 0.5 + 0.5 * (soilMoisture[this.IndexOfFirstYearData][this.LandManagement.StartMonth] - wiltingPoint) / soilWater.PotentialAvailableWater;
                // Roots start at their maximum nutrient content.
                pasture.Root.Nutrients.Copy( pasture.Root.MaxNutrients );
                // Fertiliser nitrogen for this step is 0 because both nitrogen variables are still
                // at their starting values.
                pasture.Top.Yield = GrowingPastureType(this.PriorUsageOfLand, pasture, nutrientConcentration, assessmentMonthlyNitrogen[this.LandManagement.FinalMonth], fTemp, fMoisture, nitrogenCurrent, nitrogenPrevious, initialTopYield, ref defoliationYield);

                #region "Dig up the pasture"

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // The ploughed-in pasture residues are replaced with the fixed stover and root
                    // values, whatever the growth step produced.
                    this.PriorUsageOfLand.ResidualStoverNutrients[nutrient].Value = _initialPastureResidualStover[nutrient].Value;    //Add 20kg Nitrogen to stover (top) residues
                    this.PriorUsageOfLand.ResidualRootNutrients[nutrient].Value = _initialPastureResidualRoots[nutrient].Value;        // 'Add 38kg Nitrogen to root residues
                }

                // Ko values for the prior record; KoStover is later divided by stover nitrogen in
                // SetLandKoStover.
                this.PriorUsageOfLand.KoRoots = 0.32 * BlockModelHelper.GetOtherRootNutrientFactor(NutrientEnum.N);
                this.PriorUsageOfLand.KoStover = 0.2;
                #endregion

                // Later grazing of this start is done in place, with the feed going to pastoral
                // blocks.
                defoliationMethod = DefoliationMethodEnum.Grazedinsitu;
                defoliationFate = DefoliationFateEnum.Onpastoralblocks;
            }
            else if (this.PriorUsageOfLand.CropUsed == CropSeqNumEnum.Cutandcarry)
            {
                // Cutandcarry is set up with the category still Undefined and no yield
                // adjustments, then given regrowth pools.
                this.SetupCrop(this.PriorUsageOfLand, cate, 0, 0, ref cropWetWeight, pasture);
                this.GrowingRegrowthSeedCropPrepare(this.PriorUsageOfLand.CropUsed, pasture);

                #region "Dig up the lucerne"

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Residues are replaced with the fixed annual ryegrass values.
                    this.PriorUsageOfLand.ResidualStoverNutrients[nutrient].Value = _initialRyeGrassResidualStover[nutrient].Value;
                    this.PriorUsageOfLand.ResidualRootNutrients[nutrient].Value = _initialRyeGrassResidualRoots[nutrient].Value;
                }

                // KoRoots here uses the stover nitrogen concentration of the prior crop, scaled by
                // 10/100 and the root factor.
                this.PriorUsageOfLand.KoRoots = 10 * CropData.GetCropData(this.LandManagement.PriorLandUsage.CropUsed, CropDataEnum.Crop_Nconc_Stover) / 100 * BlockModelHelper.GetOtherRootNutrientFactor(NutrientEnum.N);
                this.PriorUsageOfLand.KoStover = 0.2;
                #endregion

            }
            else
            {
                // Only these three starting crops get a category and SetupCrop; any other start
                // leaves the pasture pools empty.
                switch (this.PriorUsageOfLand.CropUsed)
                {
                    case CropSeqNumEnum.Wheatautumn:
                        cate = CropCategoriesEnum.Grain;
                        break;
                    case CropSeqNumEnum.Vegescabbagewinter:
                        cate = CropCategoriesEnum.VegGreen;
                        break;
                    case CropSeqNumEnum.Ryegrassseed:
                        cate = CropCategoriesEnum.Seed;
                        break;
                    default:
                        cate = CropCategoriesEnum.Undefined;
                        break;
                }

                if (cate != CropCategoriesEnum.Undefined)
                {
                    this.SetupCrop(this.PriorUsageOfLand, cate, 0, 0, ref cropWetWeight, pasture);
                }
            }
            
            #endregion

            // Holds the previous month's record; it starts at the prior-usage record and is
            // advanced at the end of each month.
            CropLandUsage land = this.PriorUsageOfLand;
            CompositeNutrient productRemoved = new CompositeNutrient();
            double proportionRemoved = 0;
            double defoliationUtilisation = 0;
            bool isFarmAnimalsGrazingPrior = false;

            foreach (CropLandUsage cur in this.LandManagement)
            {
                CropManagementEnum cropManagement = cur.CropDetail.ManagementOption;
                bool isCurrentAssessmentYear = this.IsCurrentAssessmentYear(cur.Year);

                // Outside the assessment year the farm-animal flag is cleared. Inside it, the flag
                // is set when farm animals grazed the previous month and otherwise keeps its last
                // value.
                if ( !isCurrentAssessmentYear )
                {
                    isFarmAnimalsGrazingPrior = false;
                }
                else if( this._block.IsFarmAnimalsPriorGrazingPasture( land ) )
                {
                    isFarmAnimalsGrazingPrior = true;
                }

                // Category is refreshed only when the month names a crop; otherwise the previous
                // crop's category remains in force.
                if (cur.CropDetail.Crop.CropSeqNumber != CropSeqNumEnum.Undefined)
                {
                    cate = (CropCategoriesEnum)CropData.GetCropData(cur.CropUsed, CropDataEnum.Crop_Category);
                }
#region "Sowing or Cultivation"

                // Sowing or cultivation ends whatever was standing. The product is sent out, a
                // pasture top is removed in full, residues are treated, roots pass to the next
                // month, and the carried state is cleared.
                if ( cropManagement == CropManagementEnum.Cropsown || cropManagement == CropManagementEnum.Cultivation)
                {
                    if (isCurrentAssessmentYear)
                    {
                        // In the assessment year the crop greenhouse source is set to the product
                        // yield, replacing any earlier value.
                        this.YieldEmissionsGHG.GhGSource[GhGSourceEnum.Crop] = pasture.Product.Yield;
                    }

                    // Product nutrients leave the block every year, not only in the assessment
                    // year.
                    this._block.AddProductOut(cur, pasture.Product.Nutrients);

                    pasture.Product.Yield = 0; // Deducting the sold/harvested Product
                    // Only when the previous month was pasture, fallow or cut and carry is the
                    // remaining top defoliated before the ground is worked.
                    if( new CropSeqNumEnum[] { CropSeqNumEnum.Grazedpasture, CropSeqNumEnum.Fallow, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains( land.CropUsed ) )
                    {
                        proportionRemoved = 1;
                        // A copy is passed so the removal does not reduce the pasture's own top
                        // nutrients; top yield is zeroed just after anyway.
                        CompositeNutrient tempTopNut = pasture.Top.Nutrients.Clone();
                        defoliationUtilisation = animals.GetPastureUtilisation( 0 );
                        pasture.Top.Yield = this.ManagementCropDefoliation(cur, defoliationMethod, defoliationFate, cate, proportionRemoved, isFarmAnimalsGrazingPrior, animals, defoliationUtilisation, cropWetWeight, metabolicEnergy, productRemoved, tempTopNut, pasture.Top.Yield);
                    }
                    this.ManagementResiduals(cur, residualTreatment, metabolicEnergy, utilisation, pasture.Residue);
                    this.AddResidualRoots(cur, pasture.Root.Nutrients);
                    // Clearing the treatment stops it being applied again before the next sowing
                    // sets one.
                    residualTreatment = CropResiduesEnum.Undefined;

                    pasture.Top.Yield = 0;
                    pasture.Residue.Yield = 0;
                    metabolicEnergy = 0;
                    utilisation = 0;
                }

#endregion

#region "Grazing phase"

                // Grazed crops more than three months after cultivation lose their whole top to
                // the current defoliation method each month.
                if ( cur.IsCropGrazed() && cur.MonthsAfterCropCultivation > 3 )
                {
                    proportionRemoved = 1;

                    defoliationUtilisation = animals.GetPastureUtilisation( 0 );
                    pasture.Top.Yield = ManagementCropDefoliation(cur, defoliationMethod, defoliationFate, cate, proportionRemoved, isFarmAnimalsGrazingPrior, animals, defoliationUtilisation, cropWetWeight, metabolicEnergy, productRemoved, pasture.Top.Nutrients, pasture.Top.Yield);

                    // 30% of the nutrients removed are also taken from the roots and sent to the
                    // next month's root residual. For example, 50 kg N removed moves 15 kg N.
                    CompositeNutrient nutrientConc = new CompositeNutrient( productRemoved );
                    foreach (NutrientEnum nut2 in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        nutrientConc[nut2].Value *= 0.3;
                        pasture.Root.Nutrients[nut2].Value -= nutrientConc[nut2].Value;
                    }
                    this.AddResidualRoots(cur, nutrientConc);
                }

#endregion

#region "Defoliation"

                // A defoliation month picks the proportion removed, the nutrient source and the
                // yield basis by crop category, and then calls ManagementCropDefoliation.
                if (cropManagement == CropManagementEnum.Defoliation)
                {
                    CompositeNutrient defoliationNutrients = new CompositeNutrient();
                    double defoliationTopYield = 0;
                    animals = this._block.GetPercentageOfStockUnits( cur );
                    defoliationMethod = cur.CropDetail.CropDefoliationGrazing.DefoliationMethod;
                    defoliationFate = cur.CropDetail.CropDefoliationGrazing.DefoliationFate;

                    if (cate == CropCategoriesEnum.Fodder)
                    {
                        // Fodder removes one cut's share of the maximum product. With a maximum of
                        // 12000 kg and three cuts set at sowing, defoliationYield is 4000 and the
                        // proportion is 1/3.
                        proportionRemoved = defoliationYield / pasture.Product.MaxYield;
                        defoliationNutrients = pasture.Product.MaxNutrients.Clone();
                        defoliationTopYield = pasture.Product.MaxYield;
                        defoliationUtilisation = this.GetFodderUtilisationProportion(cur.CropUsed, defoliationTopYield);
                        isFarmAnimalsGrazingPrior = UseFarmAnimalsOnDefoliation(cur.CropDetail.CropDefoliationGrazing);
                    }
                    else if (cate == CropCategoriesEnum.Forages)
                    {
                        // Forages work the same way but against the maximum top yield.
                        proportionRemoved = defoliationYield / pasture.Top.MaxYield;
                        defoliationNutrients = pasture.Top.MaxNutrients.Clone();
                        defoliationTopYield = pasture.Top.MaxYield;
                        defoliationUtilisation = this.GetFodderUtilisationProportion(cur.CropUsed, defoliationTopYield);
                        isFarmAnimalsGrazingPrior = UseFarmAnimalsOnDefoliation(cur.CropDetail.CropDefoliationGrazing);
                    }
                    else if (cur.DefoliationProportionLeft > 0)
                    {
                        // Other crops with a proportion left remove the rest of the maximum
                        // product at a fixed 0.9 utilisation; for example, 0.3 left removes 0.7.
                        proportionRemoved = 1 - cur.DefoliationProportionLeft;
                        defoliationNutrients = pasture.Product.MaxNutrients.Clone();
                        defoliationTopYield = pasture.Product.MaxYield;
                        defoliationUtilisation = 0.9;
                        isFarmAnimalsGrazingPrior = UseFarmAnimalsOnDefoliation(cur.CropDetail.CropDefoliationGrazing);
                    }
                    else
                    {
                        // Otherwise the whole current top is removed; the farm-animal flag keeps
                        // its earlier value in this case.
                        proportionRemoved = 1;
                        defoliationNutrients = pasture.Top.Nutrients.Clone();
                        defoliationTopYield = pasture.Top.Yield;
                        defoliationUtilisation = this.GetFodderUtilisationProportion(cur.CropUsed, pasture.Product.MaxYield);
                    }

                    pasture.Top.Yield = this.ManagementCropDefoliation(cur, defoliationMethod, defoliationFate, cate, proportionRemoved, isFarmAnimalsGrazingPrior, animals, defoliationUtilisation, cropWetWeight, metabolicEnergy, productRemoved, defoliationNutrients, defoliationTopYield);

                    // For fodder, forages and cut and carry, one cut is used up and the pools are
                    // reduced by what was taken; for these crops the top yield is set to 0.
                    if (cate == CropCategoriesEnum.Fodder || cate == CropCategoriesEnum.Forages || cur.CropUsed == CropSeqNumEnum.Cutandcarry || cur.CropUsed ==  CropSeqNumEnum.Cutandcarry)
                    {
                        // When this reaches 0 for fodder or forages, the end-crop test below ends
                        // the crop in this same month.
                        defoliationsLeft--;
                        pasture.Top.Yield = 0;
                        if (cate == CropCategoriesEnum.Fodder)
                        {
                            // Fodder product drops by the cut's share of the maximum; with 1/3 of
                            // 12000, 8000 kg remains.
                            pasture.Product.Yield -= proportionRemoved * pasture.Product.MaxYield;
                            pasture.Product.Nutrients.MinusEquals( productRemoved );
                        }
                        else if (cate == CropCategoriesEnum.Forages)
                        {
                            pasture.Top.Yield -= proportionRemoved * pasture.Top.MaxYield;
                            // Negative top yields are raised to 0.
                            if (pasture.Top.Yield <= 0)
                            {
                                pasture.Top.Yield = 0;  
                            }
                            pasture.Top.Nutrients.MinusEquals( productRemoved );
                        }
                        else if (cur.CropUsed == CropSeqNumEnum.Cutandcarry || cur.CropUsed == CropSeqNumEnum.Cutandcarry)
                        {
                            pasture.Top.Nutrients.MinusEquals( productRemoved );
                        }
                        else
                        {
                            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                            {
                                pasture.Top.Nutrients[nutrient].Value = pasture.Top.MaxNutrients[nutrient].Value - productRemoved[nutrient].Value;
                            }
                        }
                    }
                }

#endregion

#region "Sowing"

                // Sowing clears the top and the per-cut yield, then sets up the new crop according
                // to its kind.
                if (cropManagement == CropManagementEnum.Cropsown)
                {
                    pasture.Top.Yield = 0;
                    defoliationYield = 0;

                    if (this.IsCropFromPasture(cur))
                    {
                        // Pasture-like crops start with 1000 kg residue and take their nutrients
                        // from the soil concentrations worked out before the loop.
                        pasture.Residue.Yield = 1000;
                        pasture = this.GrowingPasturePrepare(pasture, pasture.Top.Yield, pasture.Residue.Yield, nutrientConcentration);

                        if (cur.CropUsed == CropSeqNumEnum.Grazedpasture)
                        {
                            // Grazedpasture is grazed in place to pastoral blocks, with the stock
                            // mix of this month.
                            defoliationMethod = DefoliationMethodEnum.Grazedinsitu;
                            defoliationFate = DefoliationFateEnum.Onpastoralblocks;
                            animals = this._block.GetPercentageOfStockUnits(cur);
                        }
                        else if (cur.CropUsed == CropSeqNumEnum.Regrowthseedryegrass)
                        {
                            // Regrowthseedryegrass is cut and carried, with the fate taken from
                            // this month's defoliation settings.
                            defoliationMethod = DefoliationMethodEnum.CutandCarry;
                            defoliationFate = cur.CropDetail.CropDefoliationGrazing.DefoliationFate;
                        }
                        else
                        {
                            defoliationMethod = DefoliationMethodEnum.Undefined;
                            defoliationFate = DefoliationFateEnum.Exported;
                        }
                    }
                    else if (cur.CropUsed == CropSeqNumEnum.Annualryegrass)
                    {
                        // Annual ryegrass also starts with 1000 kg residue; its cut count comes
                        // from the later defoliation months.
                        pasture.Residue.Yield = 1000;
                        this.SetupAnnualRyeGrass(pasture);
                        defoliationsLeft = this.SowFodderCrop(cur);
                    }
                    else
                    {
                        // Other crops use this month's yield adjustments from
                        // CalculateDefoliatonAdjustments, and nitrogen fixation emissions are
                        // booked from the maximum product yield.
                        this.SetupCrop(cur, cate, this.YieldAdjustments[cur.Year][cur.Month], this.SeedlingAdjustments[cur.Year][cur.Month], ref cropWetWeight, pasture);
                        this._block.FarmManager.GreenhouseGas.BlockGreenhouseEmissionsCropNitrogenFixing(pasture.Product.MaxYield, CropData.GetCropData(cur.CropUsed, CropDataEnum.Crop_Nfixation), this._block.Area);

                        if (cate == CropCategoriesEnum.GreenManure)
                        {
                            residualTreatment = CropResiduesEnum.Retained;
                        }
                        else if (cate == CropCategoriesEnum.Fodder || cate == CropCategoriesEnum.Forages)
                        {
                            residualTreatment = CropResiduesEnum.Retained;
                            defoliationsLeft = this.SowFodderCrop(cur);
                            if (cate == CropCategoriesEnum.Forages)
                            {
                                // The per-cut yield is the maximum split evenly over the cuts; for
                                // example, 9000 kg over three cuts gives 3000 kg.
                                defoliationYield = pasture.Top.MaxYield / defoliationsLeft;
                            }
                            else
                            {
                                defoliationYield = pasture.Product.MaxYield / defoliationsLeft;
                            }
                        }
                        else
                        {
                            // Crops other than green manure, fodder and forages use the residue
                            // disposal chosen for the crop.
                            residualTreatment = cur.CropDetail.Crop.ResidualDisposalMethod;
                        }
                    }

                    if (isCurrentAssessmentYear)
                    {
                        // Seed rates add up only for crops sown in the assessment year.
                        this._block.SeedWeightDefault += CropData.GetCropData(cur.CropUsed, CropDataEnum.Crop_SeedRate);
                    }

                    // Energy, utilisation and the farm-animal flag are reset for the new crop; the
                    // crop's first grazing or treatment reads them.
                    metabolicEnergy = this.GetMetabolisableEnergyFromCode(cur.CropUsed, cur);
                    utilisation = animals.GetPastureUtilisation(0);
                    isFarmAnimalsGrazingPrior = this.UseFarmAnimalsOnPastureGrazed(cur);
                }
#endregion

#region "Senescence"

                if (cur.CropUsed == CropSeqNumEnum.Annualryegrass || cur.CropUsed == CropSeqNumEnum.Cutandcarry || cur.CropUsed == CropSeqNumEnum.Cutandcarry || cur.CropUsed == CropSeqNumEnum.Regrowthseedclover || cur.CropUsed == CropSeqNumEnum.Regrowthseedryegrass)
                {
                    // For these pasture-like crops, top yield above the maximum and root nutrients
                    // above their maxima are passed on as residuals.
                    SenescencePasture(cur, pasture);
                }
#endregion

#region "Growth and Uptake"

                if (this.IsCropFromPasture(cur) || new CropSeqNumEnum[] { CropSeqNumEnum.Fallow, CropSeqNumEnum.Annualryegrass, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains(cur.CropUsed))
                {
                    // Pasture-like crops grow from this month's temperature, moisture and
                    // fertiliser nitrogen.
                    fTemp = this._block.Climate.GetFTemp(this._block.Climate.MonthlyTemperature[cur.Month]);
                    waterLoss = waterEvaporationLoss[cur.Year][cur.Month] + waterTranspirationLoss[cur.Year][cur.Month];
                    fMoisture = waterLoss / this._block.Climate.MonthlyPET[cur.Month] * 0.5 + 0.5 * (soilMoisture[cur.Year][cur.Month] - wiltingPoint) / soilWater.PotentialAvailableWater;
                    nitrogenCurrent = this._block.FertiliserManager.AnalysisOfNitrogen.Get(cur.Year, cur.Month).Sum();

                    if (cur.Index > 1)
                    {
                        // The previous month's fertiliser nitrogen is read from the record held in
                        // land; in the first month it is 0.
                        nitrogenPrevious = this._block.FertiliserManager.AnalysisOfNitrogen.Get(land.Year, land.Month).Sum();
                    }
                    else
                    {
                        nitrogenPrevious = 0;
                    }

                    // Growth is added to the top yield. defoliationYield is overwritten with this
                    // month's growth, and ApplyMonthlyEndUptake records the month's uptake.
                    pasture.Top.Yield = GrowingPastureType(cur, pasture, nutrientConcentration, assessmentMonthlyNitrogen[cur.Month], fTemp, fMoisture, nitrogenCurrent, nitrogenPrevious, pasture.Top.Yield, ref defoliationYield);
                    this.ApplyMonthlyEndUptake(cur, pasture);
                }
                else
                {
                    // Other crops take up the month's share of each maximum pool. For example,
                    // proportions of 0.4 last month and 0.7 now add 0.3 of every maximum.
                    double monthlyUptake = this.CalculateMonthlyUptake(cur, land);
                    if (monthlyUptake > 0)
                    {
                        double productUptake = 0.0;
                        double topUptake = 0.0;
                        double rootUptake = 0.0;
                        double residueUptake = 0.0;
                        foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                        {
                            productUptake = pasture.Product.MaxNutrients[nutrient].Value * monthlyUptake;
                            pasture.Product.Nutrients[nutrient].Value += productUptake;
                            topUptake = pasture.Top.MaxNutrients[nutrient].Value * monthlyUptake;
                            pasture.Top.Nutrients[nutrient].Value += topUptake;
                            rootUptake = pasture.Root.MaxNutrients[nutrient].Value * monthlyUptake;
                            pasture.Root.Nutrients[nutrient].Value += rootUptake;
                            residueUptake = 0;
                            if (!this.IsCropFromPasture(cur) && !new CropSeqNumEnum[] { CropSeqNumEnum.Fallow, CropSeqNumEnum.Annualryegrass, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains(cur.CropUsed))
                            {
                                residueUptake = pasture.Residue.MaxNutrients[nutrient].Value * monthlyUptake;
                                pasture.Residue.Nutrients[nutrient].Value += residueUptake;
                            }
                            // The month's recorded uptake per nutrient is the sum of what the four
                            // pools gained.
                            this._uptake[cur.Year][cur.Month][nutrient].Value = productUptake + topUptake + rootUptake + residueUptake;
                        }
                    }
                }
#endregion

#region "End Crop"

                // The crop ends on end crop, harvest, a recorded harvest, a final-harvest
                // defoliation, or when a fodder or forage crop has used up its cuts.
                if (cropManagement == CropManagementEnum.Endcrop
                    || cropManagement == CropManagementEnum.Cropharvest
                    || cur.HarvestOccured
                    || (cropManagement == CropManagementEnum.Defoliation && cur.CropDetail.CropDefoliationGrazing.FinalHarvest)
                    || (cate == CropCategoriesEnum.Fodder && defoliationsLeft == 0)
                    || (cate == CropCategoriesEnum.Forages && defoliationsLeft == 0))
                {
                    if (isCurrentAssessmentYear)
                    {
                        // In the assessment year the crop greenhouse source is set to the
                        // remaining product yield.
                        this.YieldEmissionsGHG.GhGSource[GhGSourceEnum.Crop] = pasture.Product.Yield;
                    }

                    this._block.AddProductOut(cur, pasture.Product.Nutrients);

                    // Harvesting barley, wheat or cut and carry treats only the top as residue.
                    // Barley and wheat are then set up again with regrowth pools, so the root and
                    // residue pools are not cleared here.
                    if (cropManagement == CropManagementEnum.Cropharvest && new CropSeqNumEnum[]{ CropSeqNumEnum.Barleyspring, CropSeqNumEnum.Wheatautumn, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains( cur.CropUsed ) )
                    {
                        this.BlockResidueEmissions(cur.CropUsed, residualTreatment, pasture.Top);
                        this.ManagementResiduals(cur, residualTreatment, metabolicEnergy, utilisation, pasture.Top);
                        if (cur.CropUsed == CropSeqNumEnum.Wheatautumn || cur.CropUsed == CropSeqNumEnum.Barleyspring)
                        {
                            this.SetupCrop(cur, cate, this.YieldAdjustments[cur.Year][cur.Month], this.SeedlingAdjustments[cur.Year][cur.Month], ref cropWetWeight, pasture);
                            this.GrowingRegrowthSeedCropPrepare(cur.CropUsed, pasture);
                        }
                    }
                    else
                    {
                        // Any other ending treats the residue and the top, passes the roots on,
                        // and clears the carried state for the next crop.
                        this.BlockResidueEmissions(cur.CropUsed, residualTreatment, pasture.Residue);
                        this.ManagementResiduals(cur, residualTreatment, metabolicEnergy, utilisation, pasture.Residue);
                        this.BlockResidueEmissions(cur.CropUsed, residualTreatment, pasture.Top);
                        this.ManagementResiduals(cur, residualTreatment, metabolicEnergy, utilisation, pasture.Top);
                        this.AddResidualRoots(cur, pasture.Root.Nutrients);
                        residualTreatment = CropResiduesEnum.Undefined;
                        pasture.Top.Yield = 0;
                        pasture.Residue.Yield = 0;
                        metabolicEnergy = 0;
                        utilisation = 0;
                    }
                }
#endregion

#region "Setup Crop Tillage"

                // Pasture tillage becomes ploughed in every month except the final month of the
                // assessment.
                if (!this.IsFinalMonthOfAssessment(cur))
                {
                    if (cur.CultivationPractice == TillagesEnum.Pasture)
                    {
                        cur.CultivationPractice = TillagesEnum.Ploughed;    //&H6870
                    }
                }
#endregion

#region "End Uptake"

                // Crops outside this list record their uptake here: start or end plant nutrients
                // in the final month, or total nitrogen in other months.
                if (!new CropSeqNumEnum[]{CropSeqNumEnum.Fallow, CropSeqNumEnum.Regrowthseedclover, CropSeqNumEnum.Annualryegrass, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains(cur.CropUsed))
                {
                    if (cur.Month == this.LandManagement.FinalMonth)
                    {
                        this.ApplyEndUptake(cur, pasture);
                    }
                    else
                    {
                        this._totalUptakeOfNitrogen[cur.Year][cur.Month] = pasture.GetTotalUptake( NutrientEnum.N );
                    }
                }

#endregion
                // Saving most current year/month
                land = cur;

            }
            // After all months, the stover Ko sums are turned into nitrogen-weighted averages.
            this.SetLandKoStover();
        }

        protected bool UseFarmAnimalsOnDefoliation(CropDefoliationGrazingType defoliation)
        {
            // Farm animals are used only when the animal source is integrated with pastoral
            // blocks.
            return defoliation.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks;
        }

        protected bool UseFarmAnimalsOnPastureGrazed(CropLandUsage land)
        {
            // The block decides whether its farm animals graze this month's pasture.
            return this._block.IsFarmAnimalGrazingPasture( land );
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Setups the AnnualRyegrass pasture
        /// </summary>
        private void SetupAnnualRyeGrass(PastureNutrients pastureNutrients)
        {
            // Annual ryegrass uses the general root factor for every nutrient.
            Func<NutrientEnum, double> getRootFactor = (NutrientEnum nutrient) =>
            {
                return BlockModelHelper.GetOtherRootNutrientFactor(nutrient);
            };

            // Root yield 0 leaves the roots empty, while their maxima are still set for 6000 kg.
            CompositeNutrient ryegrasses = this.PrepareCropForGrowing( CropSeqNumEnum.Annualryegrass, getRootFactor, 0, pastureNutrients );
            double nutrientYield = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Residue nutrients are residue yield times the percentage concentration; with the
                // 1000 kg set by the caller and 3% N this gives 30 kg.
                nutrientYield = pastureNutrients.Residue.Yield * ryegrasses[nutrient].Value / 100 ;

                pastureNutrients.Residue.Nutrients[nutrient].Value = nutrientYield;
                pastureNutrients.Residue.MaxNutrients[nutrient].Value = nutrientYield;

                // Annual ryegrass has no product, so product pools and maxima are zeroed.
                pastureNutrients.Product.Nutrients[nutrient].Value = 0;
                pastureNutrients.Product.MaxNutrients[nutrient].Value = 0;
            }
        }

        /// <summary>
        /// Setups the growing regrowth seed crop
        /// </summary>
        private void GrowingRegrowthSeedCropPrepare(CropSeqNumEnum cropType, PastureNutrients pastureNutrients)
        {
            Func<NutrientEnum, double> getRootFactor = (NutrientEnum nutrient) =>
            {
                // Cutandcarry roots use the legume factor; other regrowth uses the general factor.
                return cropType == CropSeqNumEnum.Cutandcarry ? BlockModelHelper.GetLegumesRootNutrientFactor(nutrient) : BlockModelHelper.GetOtherRootNutrientFactor(nutrient);
            };

            // Root yield is the top plus residue divided by 0.3, capped at 6000. For example, 1500
            // + 600 gives 7000, which is capped to 6000.
            double rootYield = (pastureNutrients.Top.Yield + pastureNutrients.Residue.Yield) / 0.3;
            if( rootYield > 6000 )
            {
                rootYield = 6000;
            }
            this.PrepareCropForGrowing(cropType, getRootFactor, rootYield, pastureNutrients);
        }

        /// <summary>
        /// Setups a pasture for growing period
        /// </summary>
        /// <param name="cropType">the CropType</param>
        /// <param name="getRootFactor">Root nutrient factor for a nutrient</param>
        /// <param name="rootYield">The Root Yield</param>
        /// <param name="pastureNutrients">The pasture nutrients</param>
        /// <returns>Nutrient concentrations of the crop</returns>
        private CompositeNutrient PrepareCropForGrowing( CropSeqNumEnum cropType, Func<NutrientEnum, double> getRootFactor, double rootYield, PastureNutrients pastureNutrients )
        {
            // Cutandcarry and Barleyspring have a top ceiling of 3500 kg; every other crop has
            // 5000 kg.
            if (cropType == CropSeqNumEnum.Cutandcarry || cropType == CropSeqNumEnum.Barleyspring)
            {
                pastureNutrients.Top.MaxYield = 3500;
            }
            else
            {
                pastureNutrients.Top.MaxYield = 5000;
            }

            CompositeNutrient pastureNutrient = new CompositeNutrient();

            // Concentrations are percentages from the crop table. Nitrogen uses the stover column
            // and the rest use product columns; nutrients without a case get 0.
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                switch (nutrient)
                {
                    case NutrientEnum.N:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Stover);
                        break;
                    case NutrientEnum.P:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_P_prod);
                        break;
                    case NutrientEnum.K:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_K_prod);
                        break;
                    case NutrientEnum.S:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_S_prod);
                        break;
                    case NutrientEnum.Ca:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_Ca_prod);
                        break;
                    case NutrientEnum.Mg:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_Mg_prod);
                        break;
                    case NutrientEnum.Na:
                        pastureNutrient[nutrient].Value = CropData.GetCropData(cropType, CropDataEnum.Crop_Na_prod);
                        break;
                    default:
                        pastureNutrient[nutrient].Value = 0;
                        break;
                }
                // Current top nutrients follow the current top yield, and maxima follow the
                // ceiling, both as yield × percent / 100.
                pastureNutrients.Top.Nutrients[nutrient].Value = pastureNutrients.Top.Yield * pastureNutrient[nutrient].Value / 100;
                pastureNutrients.Top.MaxNutrients[nutrient].Value = pastureNutrients.Top.MaxYield * pastureNutrient[nutrient].Value / 100;

                if (nutrient == NutrientEnum.N)
                {
                    // Root maxima assume a 6000 kg root mass. Nitrogen uses the crop's root
                    // concentration directly.
                    pastureNutrients.Root.MaxNutrients[nutrient].Value = 6000 * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Roots) / 100;
                    pastureNutrients.Root.Nutrients[nutrient].Value = rootYield * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Roots) / 100;
                }
                else
                {
                    // Other root nutrients are the top percentage times the root factor. For
                    // example, 0.3% P with factor 0.5 gives 0.0015, or 9 kg at 6000 kg.
                    double concentration = pastureNutrient[nutrient].Value / 100  * getRootFactor.Invoke( nutrient );
                    pastureNutrients.Root.MaxNutrients[nutrient].Value = 6000 * concentration;
                    pastureNutrients.Root.Nutrients[nutrient].Value = rootYield * concentration;
                }
            }

            // Returns the percentages so callers such as SetupAnnualRyeGrass can size other pools
            // with them.
            return pastureNutrient;
        }

        /// <summary>
        /// Setups crop data for the pasture
        /// </summary>
        /// <param name="land">Land data for the month</param>
        /// <param name="category">Crop Category</param>
        /// <param name="yieldAdjustment">Adjustment based on how many defoliations are left before final defoliation</param>
        /// <param name="seedlingYieldAdjustment">Adjustment based on the proportion of eventual biomass left by the defoliations</param>
        /// <param name="wetWeight">Wet weight of crop</param>
        /// <param name="pastureNutrients">Pasture nutrients and yields</param>
        private void SetupCrop(CropLandUsage land, CropCategoriesEnum category, double yieldAdjustment, double seedlingYieldAdjustment, ref double wetWeight, PastureNutrients pastureNutrients)
        {
            double totalCropDM = 0;
            double dmProduct = 0;
            double dmTop = 0;
            double rootYield = 0;
            double residualStover = 0;

            // Green manure takes the default yield in tonnes as kilograms and puts all of it in
            // residual stover, with roots a fixed fraction of that.
            if ( category == CropCategoriesEnum.GreenManure)
            {
                totalCropDM = CropData.GetCropDefaultYield(land.CropUsed, false) * 1000;
                residualStover = totalCropDM;
                dmProduct = 0;
                dmTop = 0;
                rootYield = (dmTop + dmProduct + residualStover) * CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_p_Root);
            }
            else
            {
                // An entered product yield is used first; when it is 0, the table default is used,
                // chosen by the ChineseCut flag.
                totalCropDM = land.CropDetail.Crop.ProductYield;

                if (totalCropDM == 0)
                {
                    totalCropDM = CropData.GetCropDefaultYield(land.CropUsed, land.CropDetail.Crop.ChineseCut);
                }

                totalCropDM *= 1000;

                // Fodder and forage yields are taken as dry matter, and the wet weight is worked
                // out from k_DM. Other crops are taken as fresh and turned into dry matter; for
                // example, 10000 kg at 0.85 gives 8500 kg DM.
                if (category == CropCategoriesEnum.Fodder || category == CropCategoriesEnum.Forages)
                {
                    wetWeight = totalCropDM / CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_k_DM);
                }
                else
                {
                    wetWeight = totalCropDM;
                    totalCropDM *= CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_k_DM);
                }

                double dmHarvest;

                // Harvest index is 0.95 for fodder, otherwise a + b × dry matter from the crop
                // table.
                if (category == (CropCategoriesEnum.Fodder))
                {
                    dmHarvest = 0.95;
                }
                else
                {
                    dmHarvest = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_a_Harvest) + CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_b_harvest) * totalCropDM;
                }

                if (land.CropUsed == CropSeqNumEnum.Cutandcarry || land.CropUsed == CropSeqNumEnum.Cutandcarry)
                {
                    if (land.CropDetail.Crop.ChineseCut)
                    {
                        // A ChineseCut doubles the harvest index of cut and carry before the 0–1
                        // limit is applied.
                        dmHarvest *= 2;
                    }
                }

                if (dmHarvest < 0)
                {
                    dmHarvest = 0;
                }
                else if (dmHarvest > 1)
                {
                    dmHarvest = 1;
                }

                // Total yield is dry matter divided by harvest index; 8500 kg at 0.5 gives 17000
                // kg, leaving 8500 kg of residual stover.
                double totalCropYield = totalCropDM / dmHarvest;  // Total Crop Yield (Product + defoliation + remainder)
                if (category == CropCategoriesEnum.Forages)
                {
                    // Forage dry matter stands as top and has no product; every other crop puts it
                    // all in product.
                    dmTop = totalCropDM;
                    dmProduct = 0;
                }
                else
                {
                    dmProduct = totalCropDM;
                }

                residualStover = totalCropYield - totalCropDM;

                // Yield adjustment for defoliations occured within a crop
                if (yieldAdjustment > 0)
                {
                    // With an entered yield, product, stover and top all scale by the adjustment;
                    // 1.4 turns 8500 kg into 11900 kg. With a default yield, only the stover is
                    // divided by the seedling adjustment.
                    if (land.CropDetail.Crop.ProductYield > 0)
                    {
                        dmProduct *= yieldAdjustment;
                        residualStover *= yieldAdjustment;
                        dmTop *= yieldAdjustment;
                    }
                    else
                    {
                        residualStover /= seedlingYieldAdjustment;
                    }
                }

                // Root yield from the total crop
                rootYield = (dmTop + dmProduct + residualStover) * CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_p_Root);
            }

            // Maximum nutrient pools are worked out from the final yields before the current pools
            // are zeroed.
            this.SetupCropMaxNutrientUptake(land.CropUsed, dmProduct, dmTop, rootYield, residualStover, pastureNutrients);

            // Forages start with their full top standing; other crops start with no top and build
            // nutrients through monthly uptake.
            if (category == CropCategoriesEnum.Forages)
            {
                pastureNutrients.Top.Yield = dmTop;
            } else {
                pastureNutrients.Top.Yield = 0;
            }
            pastureNutrients.Residue.Yield = residualStover;
            pastureNutrients.Product.Yield = dmProduct;
            // Current nutrient pools start empty; monthly uptake or growth fills them toward the
            // maxima.
            pastureNutrients.Top.Nutrients.Zero();
            pastureNutrients.Root.Nutrients.Zero();
            pastureNutrients.Residue.Nutrients.Zero();
            pastureNutrients.Product.Nutrients.Zero();
        }

        private void OtherDefoliation(double pRemoved, double harvestEfficiency, CompositeNutrient residualStover, CompositeNutrient residualRemoved, CompositeNutrient top, ref double topYield, ref double totalDryMatterRemoved)
        {
            // Dry matter removed is the top yield times the proportion, and the top keeps the
            // rest.
            totalDryMatterRemoved = topYield * pRemoved;
            topYield = topYield * (1 - pRemoved);
            double nutri = 0;
            double nutL = 0;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                nutL = top[nutrient].Value;                    // = yield * N%
                nutri = nutL * pRemoved;
                // harvestEfficiency is a percent. At 100, as ManagementCropDefoliation passes,
                // everything cut is removed and nothing goes to stover.
                residualStover[nutrient].Value = nutri * (1 - harvestEfficiency / 100);
                residualRemoved[nutrient].Value = nutri * harvestEfficiency / 100;
                // The top keeps what was not cut; for example, 60 kg N at 0.5 leaves 30 kg.
                // Negative results are set to 0.
                nutL = nutL - residualStover[nutrient].Value - residualRemoved[nutrient].Value;
                if (nutL < 0.0)
                {
                    top[nutrient].Value = 0;
                } else {
                    top[nutrient].Value = nutL;
                }
            }
        }

        /// <summary>
        /// Removal of crop by grazing
        /// </summary>
        /// <param name="grazeRemoved">Proportion of crop foliage grazed</param>
        /// <param name="metabolizableEnergyIn">Metabolizable energy of the crop being grazed</param>
        /// <param name="utilisation">Utilisation proportion of pasture eaten</param>
        /// <param name="dryMatter">Dry matter removed from standing yield</param>
        /// <param name="metabolisableEnergy">Metabolizable energy kj/kg removed</param>
        /// <param name="residualStover">Residual stover leaf left as dead matter component of the stover residual</param>
        /// <param name="urine">Urine nutrients deposited by animal grazing</param>
        /// <param name="dung">Dung deposited by animal grazing</param>
        /// <param name="product">Product retained by the animals</param>
        /// <param name="eaten">Eaten by animals</param>
        /// <param name="nutrientsRemoved">Removed nutrients</param>
        /// <param name="topNutrients">Remainder nutrients to be left on</param>
        /// <param name="topYield">Foliage yield in kg dm/ha</param>
        private void GrazingRemoval(double grazeRemoved, double metabolizableEnergyIn, double utilisation, ref double dryMatter, ref double metabolisableEnergy, CompositeNutrient residualStover, CompositeNutrient urine, CompositeNutrient dung, CompositeNutrient product, CompositeNutrient eaten, CompositeNutrient nutrientsRemoved, CompositeNutrient topNutrients, ref double topYield)
        {
            // The eaten share is the utilisation, and the uneaten share of what is grazed becomes
            // stover.
            double proportionEaten = utilisation;
            double proportionGone = 1 - proportionEaten;    //on small residual yields some leaf portion of stover could go negative
            double nutri = 0;
            double excretedToDairy = 0;
            double excretedToOthers = 0;
            // A fixed 5% of the grazed nutrients is kept by the animals as product.
            double retainedByAnimals = 0.05;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Nutrients at 0 or below produce no outputs, and their results are set to 0.
                if (topNutrients[nutrient].Value > 0)
                {
                    nutri = grazeRemoved * topNutrients[nutrient].Value;
                    residualStover[nutrient].Value = nutri * proportionGone;

                    eaten[nutrient].Value = nutri * proportionEaten;

                    // The urine share depends on the nutrient's concentration per kg of top yield.
                    excretedToDairy = UrineModel.GetProportionOfUrine(nutrient, topNutrients[nutrient].Value / topYield);
                    excretedToOthers = (utilisation - retainedByAnimals) * (1 - excretedToDairy);
                    excretedToDairy *= (utilisation - retainedByAnimals);

                    if (excretedToOthers < 0)
                    {
                        excretedToOthers = 0;
                    }

                    if (excretedToDairy < 0)
                    {
                        excretedToDairy = 0;
                    }

                    // The outputs add up to what was grazed. At utilisation 0.8 with a urine share
                    // of 0.6, urine gets 0.45, dung 0.30, product 0.05 and stover 0.20.
                    urine[nutrient].Value = nutri * excretedToDairy;
                    dung[nutrient].Value = nutri * excretedToOthers;
                    product[nutrient].Value = nutri * retainedByAnimals;

                    topNutrients[nutrient].Value -= nutri;

                    if (topNutrients[nutrient].Value < 0.0)
                    {
                        topNutrients[nutrient].Value = 0;
                    }

                    nutrientsRemoved[nutrient].Value = nutri;
                }
                else
                {
                    eaten[nutrient].Value = 0;
                    residualStover[nutrient].Value = 0;
                    urine[nutrient].Value = 0;
                    dung[nutrient].Value = 0;
                    product[nutrient].Value = 0;
                    nutrientsRemoved[nutrient].Value = 0;
                }
            }

            // Dry matter eaten is top yield × grazed share × utilisation; energy is that dry
            // matter times the energy per kg.
            dryMatter = topYield * grazeRemoved * proportionEaten;
            topYield = topYield * (1 - grazeRemoved);
            metabolisableEnergy = dryMatter * metabolizableEnergyIn;
        }

        /// <summary>
        /// Treatment of residual stover
        /// </summary>
        /// <param name="residual">Crop Residual</param>
        /// <param name="metabolisableEnergyIn">Metabolisable energy kj/kgDM</param>
        /// <param name="utilisation">Grazing proportion</param>
        /// <param name="residualStover">Residual stover</param>
        /// <param name="topNutrients">Nutrients</param>
        /// <param name="urine">Urine nutrients deposited by animal grazing</param>
        /// <param name="dung">Dung deposited by animal grazing</param>
        /// <param name="product">Product removed</param>
        /// <param name="eaten">Eaten by animals</param>
        /// <param name="removed">Removal from nutrients</param>
        /// <param name="toSoil">Disposal nutrients</param>
        /// <param name="dryMatter">Dry matter</param>
        /// <param name="metabolisableEnergy">Metabolisable energy removed</param>
        /// <param name="topYield">Foliage yield in kg dm/ha</param>
        private void AddResidualStoverTreatment(CropResiduesEnum residual, double metabolisableEnergyIn, double utilisation, CompositeNutrient residualStover, CompositeNutrient topNutrients, CompositeNutrient urine, CompositeNutrient dung, CompositeNutrient product, CompositeNutrient eaten, CompositeNutrient removed, CompositeNutrient toSoil, ref double dryMatter, ref double metabolisableEnergy, ref double topYield)
        {
            if (residual == CropResiduesEnum.Grazed)
            {
                // Grazed residue is eaten in full through GrazingRemoval, and nothing goes to
                // soil.
                this.GrazingRemoval( 1.0, metabolisableEnergyIn, utilisation, ref dryMatter, ref metabolisableEnergy, residualStover, urine, dung, product, eaten, removed, topNutrients, ref topYield );
                toSoil.Zero();
                return;
            }

            // Any treatment other than grazed, removed or burnt leaves everything as residual
            // stover.
            double proportionToRemove = 0;
            double proportionGone = 1;  // all to residual stover
            double proportionToSoil = 0;

            if (residual == CropResiduesEnum.Removed)
            {
                // Removed residue takes 90% away and leaves 10% as stover.
                proportionToRemove = 0.9;
                proportionGone = 0.1;
                proportionToSoil = 0;
            }

            double repositoryNutrients;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (residual == CropResiduesEnum.Burnt)
                {
                    // Burnt residue loses a share that depends on the nutrient and sends the rest
                    // to soil; 40 kg N at 0.6 loses 24 kg and puts 16 kg in soil.
                    proportionToRemove = this.GetResidueBurntLoss(nutrient);
                    proportionGone = 0;
                    proportionToSoil = 1 - proportionToRemove;
                }

                repositoryNutrients = topNutrients[nutrient].Value;

                removed[nutrient].Value = repositoryNutrients * proportionToRemove;
                toSoil[nutrient].Value = repositoryNutrients * proportionToSoil;
                residualStover[nutrient].Value = repositoryNutrients * proportionGone;  //&H7598

                urine[nutrient].Value = dung[nutrient].Value = product[nutrient].Value = 0;
            }

            // Non-grazing treatments feed no animals and leave the yield as it is.
            dryMatter = metabolisableEnergy = 0;
        }

        private double GetResidueBurntLoss( NutrientEnum nutrient )
        {
            // Share of each nutrient lost on burning; nutrients not listed lose nothing.
            switch( nutrient )
            {
                case NutrientEnum.N:
                    return 0.6;
                case NutrientEnum.S:
                    return 0.5;
                case NutrientEnum.P:
                case NutrientEnum.K:
                case NutrientEnum.Ca:
                case NutrientEnum.Mg:
                case NutrientEnum.Na:
                    return 0.2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the metabolisable energy kj/kg dry matter
        /// </summary>
        /// <param name="cropUsed">Type of Forage</param>
        /// <param name="land">Land Usage</param>
        /// <returns>Metabolizable energy kj/kg dry matter</returns>
        private double GetMetabolisableEnergyFromCode(CropSeqNumEnum cropUsed, CropLandUsage land)
        {
            // The fallow test uses the crop argument, while the other tests use the record's own
            // crop; matches take the region's value for the record's month.
            if (cropUsed == CropSeqNumEnum.Fallow || land.CropUsed == CropSeqNumEnum.Annualryegrass || land.CropUsed == CropSeqNumEnum.Cutandcarry || land.CropUsed == CropSeqNumEnum.Cutandcarry)
            {
                return this._block.Region.GetMetabolicEnergyByCode(land.Month);
            }

            // Other crops take energy from the crop table.
            return CropData.GetCropData(cropUsed, CropDataEnum.Crop_k_ME);
        }

        /// <summary>
        /// Sets up the pasture element yields and nutrient uptake
        /// </summary>
        /// <param name="pasture">Pasture to set up</param>
        /// <param name="topYield">Foliage yield in kg dm/ha</param>
        /// <param name="residueYield">Residual stover yield in kg dm/ha</param>
        /// <param name="plantNutrients">Total plant nutrients</param>
        /// <returns>The pasture that was set up</returns>
        private PastureNutrients GrowingPasturePrepare(PastureNutrients pasture, double topYield, double residueYield, CompositeNutrient plantNutrients)
        {
            // The same instance is returned, so callers can reassign it without making a new one.
            pasture.SetupPasture(topYield, residueYield, plantNutrients);
            return pasture;
        }

        /// <summary>
        /// Returns the nutrient concentration estimate.  Stock density is used to determine the proportion of nutrients for each cattle type.
        /// </summary>
        /// <param name="blockSoilMoisture">Monthly soil moisture of the block.</param>
        /// <param name="fuelCapacity">Field capacity of the soil.</param>
        /// <param name="animals">Animals on the block.</param>
        /// <param name="nitrogenConcentration">Filled with the monthly nitrogen concentration.</param>
        /// <returns>Returns the nutrient concentrations in g/kg dry feed.</returns>
        private CompositeNutrient SetupPastureNutrientConcentrations(CropYearData blockSoilMoisture, double fuelCapacity, EnterpriseOnBlockManagement animals, ref MonthDataDouble nitrogenConcentration)
        {
            SoilTestsType soilTest = this._block.Soil.Tests;
            CompositeNutrient soilConcentrations = new CompositeNutrient();
            // Soil concentrations come from soil tests with their conversion factors; nitrogen and
            // nutrients without a test stay 0.
            soilConcentrations[NutrientEnum.P].Value = SoilModel.CalculatePhosphorus( soilTest.OlsenP, this._block.Soil );
            soilConcentrations[NutrientEnum.K].Value = soilTest.QTK * SoilData.QTK_Conv;
            soilConcentrations[NutrientEnum.Ca].Value = soilTest.QTCa * this._block.Soil.ReadSoilData(SoilDataEnum.soiQTCaconv);
            soilConcentrations[NutrientEnum.Mg].Value = soilTest.QTMg * this._block.Soil.ReadSoilData(SoilDataEnum.soiQTMgconv);
            soilConcentrations[NutrientEnum.Na].Value = soilTest.QTNa * this._block.Soil.ReadSoilData(SoilDataEnum.soiQTNaconv);

            MonthDataDouble TemperatureConcentrationsTemp = new MonthDataDouble();
            MonthDataDouble soilMoistureTemp = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Soil moisture comes from the assessment year, and fertiliser nitrogen is summed
                // for each calendar month.
                soilMoistureTemp[month] = blockSoilMoisture[this.IndexOfAssessmentYear][month]; //AccumSM
                TemperatureConcentrationsTemp[month] = this._block.FertiliserManager.AnalysisOfNitrogen.Get( month ).Sum(); //AccumConc
            }

            CompositeNutrient effluentData = this._block.CreateSolubleFertiliser( this._block.Budget.EffluentLiquid, false );

            CompositeNutrient limeProfile = new CompositeNutrient();
            // Calcium from the previous lime application is the analysis value times the rate per
            // hectare.
            limeProfile[NutrientEnum.Ca].Value = ((NutrientProductType)this._block.PreviousLimeApplication).NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Ca).Value * this._block.PreviousLimeApplication.Rate_ha;
            limeProfile[NutrientEnum.Mg].Value = ((NutrientProductType)this._block.PreviousLimeApplication).NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Mg).Value;
            DrainageClassEnum soilQualityIndex = this._block.GetCurrentProfileDrainageClass();

            // The result and the filled nitrogen concentrations depend on the stock, effluent,
            // lime and drainage class of the block.
            return PlantModel.GetNutrientConcentration(this._block, 0, this._block.Budget.FertiliserNutrients, soilConcentrations, 0.15, animals,
                TemperatureConcentrationsTemp, soilMoistureTemp, fuelCapacity, ref nitrogenConcentration, soilQualityIndex, effluentData, limeProfile, this._block.PreviousLimeApplication.LimeCapitalYears);
        }

        /// <summary>
        /// Add the final nutrients to the plant, if nitrogen uptake is allowed
        /// </summary>
        /// <param name="totalYield">Standing yield</param>
        /// <param name="uptake">The proposed nutrients uptake</param>
        /// <param name="accRoot">The accumulated root uptake nutrients</param>
        /// <param name="residualStover">Filled with all the nutrients not uptaken i.e. remains as residual stover nutrients</param>
        /// <param name="residualRoots">Filled with the accumulated root nutrients</param>
        private void GrowingPastureTypeFinal(ref double totalYield, CompositeNutrient uptake, CompositeNutrient accRoot, CompositeNutrient residualStover, CompositeNutrient residualRoots)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Stover receives the uptake not held in the roots, and the roots receive what
                // accumulated. For example, 100 kg N with 30 kg in roots leaves 70 kg as stover.
                residualStover[nutrient].Value = uptake[nutrient].Value - accRoot[nutrient].Value;
                residualRoots[nutrient].Value = accRoot[nutrient].Value;
                uptake[nutrient].Value = 0;
                accRoot[nutrient].Value = 0;
            }
            // The sources and the yield end at 0, so the same nutrients cannot be counted twice.
            totalYield = 0;
        }

        /// <summary>
        /// Adds the Residual roots to the next month, unless it is the final month
        /// </summary>
        /// <param name="land">Land Data for the crop</param>
        /// <param name="roots">Residual roots</param>
        private void AddResidualRoots(CropLandUsage land, CompositeNutrient roots)
        {
            // In the final month nothing is passed on and the argument is not zeroed.
            if (this.IsFinalMonthOfAssessment(land))
            {
                return;
            }

            CropLandUsage next = this.LandManagement.Next( land );
            // Roots are added to the next month and then zeroed here, so the caller cannot pass
            // them on twice.
            next.ResidualRootNutrients.PlusEquals( roots );
            roots.Zero();

            // KoRoots is replaced, not added, with 10 × root N% / 100; 1.5% gives 0.15.
            next.KoRoots = 10 * CropData.GetCropData( land.CropUsed, CropDataEnum.Crop_Nconc_Roots ) / 100;
        }

        /// <summary>
        /// Adds the resiudal stover to next month
        /// </summary>
        /// <param name="land">Land Data for the crop</param>
        /// <param name="roots">Residual stover</param>
        private void AddResidualStover(CropLandUsage land, CompositeNutrient roots)
        {
            if (this.IsFinalMonthOfAssessment(land))
            {
                return;
            }

            CropLandUsage next = this.LandManagement.Next(land);
            next.ResidualStoverNutrients.PlusEquals(roots);
            // KoStover grows by concentration times stover nitrogen, so SetLandKoStover can later
            // divide it into a weighted average. 20 kg N at 2% adds 4. This runs before the
            // zeroing, which would otherwise leave nothing to weight.
            next.KoStover += 10 * CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_Nconc_Stover) / 100 * roots[NutrientEnum.N].Value;
            roots.Zero();
        }

        /// <summary>
        /// Treats the residual stover of the crop for the month
        /// </summary>
        /// <param name="land">Land data of the month</param>
        /// <param name="treatment">Residue treatment</param>
        /// <param name="metabolicEnergyIn">Metabolisable energy kj/kg dry matter</param>
        /// <param name="utilisation">Grazing proportion</param>
        /// <param name="residue">Residual Nutrients to be treated</param>
        private void ManagementResiduals(CropLandUsage land, CropResiduesEnum treatment, double metabolicEnergyIn, double utilisation, PastureElement residue)
        {
            CompositeNutrient addToStover = new CompositeNutrient();
            CompositeNutrient eaten = new CompositeNutrient();
            double dryMatter = 0;
            double metabolisableEnergy = 0;
            CompositeNutrient urine = new CompositeNutrient();
            CompositeNutrient dung = new CompositeNutrient();
            CompositeNutrient product = new CompositeNutrient();
            CompositeNutrient removed = new CompositeNutrient();
            CompositeNutrient toSoil = new CompositeNutrient();

            // The residue's yield and nutrients are passed into the treatment, which fills each
            // outlet.
            double yield = residue.Yield;
            CompositeNutrient nutrients = residue.Nutrients;

            this.AddResidualStoverTreatment(treatment, metabolicEnergyIn, utilisation, addToStover, nutrients, urine, dung, product, eaten, removed, toSoil, ref dryMatter, ref metabolisableEnergy, ref yield);

            residue.Yield = yield;

            // Each outlet goes to its destination: stover to next month, animal product, soil,
            // urine nitrogen and potassium, removed residue, and dung into this month.
            this.AddResidualStover(land, addToStover);
            this._block.AddAnimalProductOut(land.Year, product);
            this._block.AddNutrientsToSoil(land, toSoil); // Treatment of this residual
            this._block.AddEnterpriseUrine(land.Year, land.Month, urine[NutrientEnum.N].Value, urine[NutrientEnum.K].Value);
            this._block.AddResidualRemoved(land, removed);   // Removing the proportion of total residual not taken up by plants
            this.AddAnimalDung(land, dung);

            // The residue pool ends empty whatever the treatment did to the yield.
            residue.Yield = 0;
            residue.Nutrients.Zero();
        }

        /// <summary>
        /// Performs the crop management defoliation
        /// </summary>
        /// <param name="land">Land detail for the month</param>
        /// <param name="defoliationMethod">Method of Defoliation</param>
        /// <param name="defoliationFate">Destination of Defoliation</param>
        /// <param name="category">Crop derived category</param>
        /// <param name="pRemoved">Proportion of material removed</param>
        /// <param name="usesFarmAnimals">If true use farm animals to remove</param>
        /// <param name="animals">Enterprise breakdown on the block</param>
        /// <param name="utilisation">Utilisation proportion</param>
        /// <param name="wetWeight">Weight of crop harvested</param>
        /// <param name="metabolicEnergyIn">Metabolic energy of crop/pasture</param>
        /// <param name="productRemoved">Product removed by defoliation</param>
        /// <param name="topNutrients">Nutrients on top of the crop/pasture before defoliation</param>
        /// <param name="topNutrientYield">Yield before defoliation</param>
        /// <returns>Top Yield yield in kg dm/ha</returns>
        private double ManagementCropDefoliation(CropLandUsage land, DefoliationMethodEnum defoliationMethod, DefoliationFateEnum defoliationFate, CropCategoriesEnum category,
            double pRemoved, bool usesFarmAnimals, EnterpriseOnBlockManagement animals, double utilisation, double wetWeight, double metabolicEnergyIn,
            CompositeNutrient productRemoved, CompositeNutrient topNutrients, double topNutrientYield)
        {
            CompositeNutrient residualStover = new CompositeNutrient();
            double dryMatter = 0;
            double metebolicEnergy = 0;
            // The returned top yield starts from the yield passed in and is reduced by the
            // removal.
            double nutrientYield = topNutrientYield;
            if (defoliationMethod == DefoliationMethodEnum.Grazedinsitu)
            {
                CompositeNutrient urine = new CompositeNutrient();
                CompositeNutrient dung = new CompositeNutrient();
                CompositeNutrient product = new CompositeNutrient();
                CompositeNutrient eaten = new CompositeNutrient();
                // Grazing fills productRemoved with the grazed nutrients and reduces topNutrients
                // in place.
                this.GrazingRemoval(pRemoved, metabolicEnergyIn, utilisation, ref dryMatter, ref metebolicEnergy, residualStover, urine, dung, product, eaten, productRemoved, topNutrients, ref nutrientYield);
                this.AddResidualStover(land, residualStover);

                // Animal outputs go to the previous month when it was grazed, otherwise to this
                // month; the first month always uses itself.
                Func<CropLandUsage> lambdaUsed = () =>
                {
                    if (land.Index > 1)
                    {
                        CropLandUsage previous = this.LandManagement.Previous(land);
                        if (previous.IsCropGrazed())
                        {
                            return previous;
                        }

                        return land;
                    }

                    return land;
                };

                CropLandUsage last = lambdaUsed.Invoke();

                if (usesFarmAnimals)
                {
                    // Material consumed by Farm animals
                    if (last.IsCropGrazed() == false)
                    {
                        // Material Consumed by Farm animals adjusted for metabolizable energy intake
                        this._block.AddFarmAnimals(last, dryMatter, metebolicEnergy, animals, eaten);
                    }
                    
                    if (this.IsCurrentAssessmentYear(land.Year))
                    {
                        // dry matter of forage harvested is supplement sourced to animals
                        this.AllocateDMgsourceAnimal(dryMatter, animals);
                    }
                }
                else
                {
                    // Material Consumed by Grazing animals at pasture - Dung & Urine to enterprise
                    this._block.AddAnimalProductOut(last.Year, product);
                    this._block.AddEnterpriseUrine(last.Year, last.Month, urine[NutrientEnum.N].Value, urine[NutrientEnum.K].Value);
                    this.AddAnimalDung(last, dung);
                    if (this.IsCurrentAssessmentYear(land.Year))
                    {
                        this.AllocateDMgsourceCrop(dryMatter);
                    }
                }
            }
            else
            {
                this.OtherDefoliation(pRemoved, 100, residualStover, productRemoved, topNutrients, ref nutrientYield, ref dryMatter);
                this.AddResidualStover(land, residualStover);

                // The copy is scaled to the whole block, so the caller's per-hectare
                // productRemoved is left unchanged.
                CompositeNutrient nutrientsRemoved = productRemoved.Clone().MultiplyEquals(this._block.Area);

                // Supplements for cut and carry feeds
                double dryMatterRemoved = dryMatter * this._block.Area;
                // Total energy is energy per kg × dry matter per hectare × area.
                double metabolicEnergy = metabolicEnergyIn * dryMatter * this._block.Area;
                double digestability = Metabolic.ConvertMEToDigestability(metabolicEnergyIn);
                // Where the cut material goes is recorded only for assessment-year months.
                this.AddCropRemovedDefoliation(land, defoliationFate, dryMatterRemoved, metabolicEnergy, digestability, wetWeight, nutrientsRemoved);
            }

            return nutrientYield;
        }

        /// <summary>
        /// Adds the crop removed defoliation.
        /// </summary>
        /// <param name="land">The land.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="dryMatterRemoved">The dry matter removed.</param>
        /// <param name="metabolicEnergy">The Metabolic Energy.</param>
        /// <param name="digestability">The Digestability.</param>
        /// <param name="wetWeight">The Wet Weight.</param>
        /// <param name="nutrientsRemoved">The nutrients removed.</param>
        private void AddCropRemovedDefoliation(CropLandUsage land, DefoliationFateEnum destination, double dryMatterRemoved, double metabolicEnergy, double digestability,
            double wetWeight, CompositeNutrient nutrientsRemoved)
        {
            // Defoliation removals count only in the assessment year.
            if (this.IsCurrentAssessmentYear(land.Year))
            {
                double export = 0;

                // Feed destinations pass a share to each grazing enterprise; export stays 0, so
                // all nutrients count as supplement removed.
                if (destination == DefoliationFateEnum.Feedpad || destination == DefoliationFateEnum.Multiple || destination == DefoliationFateEnum.Onpastoralblocks || destination == DefoliationFateEnum.Winteringpadbarn)
                {
                    foreach (CropGrazedByEnterpriseType grazedAnimals in land.CropDetail.CropDefoliationGrazing.ListOfCropGrazedByEnterprises)
                    {
                        this.AddCropRemovedDefoliation(land.Month, destination, land.CropDetail.CropDefoliationGrazing.StoredPriorFeeding, 
                            grazedAnimals, metabolicEnergy, digestability, dryMatterRemoved, wetWeight, nutrientsRemoved);
                    }
                }
                else if (destination == DefoliationFateEnum.Exported || destination == DefoliationFateEnum.Undefined)
                {
                    // Exported or undefined fates send all dry matter to the export greenhouse
                    // source and all nutrients to DefoliationExported.
                    export = 1;
                    Dictionary<GhGSourceEnum, double> ghgs = this.YieldEmissionsGHG.GhGSource;
                    ghgs[GhGSourceEnum.Export] = ghgs[GhGSourceEnum.Export] + dryMatterRemoved * export;
                }

                // Supplement removed from plant with export burning
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Any other fate is not allocated to enterprises, but its nutrients still add
                    // to SupplementRemoved.
                    this.SupplementRemoved[nutrient].Value += nutrientsRemoved[nutrient].Value * (1 - export);
                    this.DefoliationExported[nutrient].Value += nutrientsRemoved[nutrient].Value * export;
                }
            }

        }

        /// <summary>
        /// Gets the percentage on structure for specified property.
        /// </summary>
        /// <param name="enterpriseID">The Enterprise ID.</param>
        /// <returns>Month percentage on structure</returns>
        private MonthDataDouble GetPercentageOnStructure<T>(int enterpriseID)
            where T : PhysicalStructure
        {
            // Each month sums the enterprise's percentage over every structure of type T.
            MonthDataDouble percentageOnStructures = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                MonthEnum monthGrazed = month;
                // Sum runs straight away, so each month reads the percentages for that month.
                percentageOnStructures[monthGrazed] = this._block.FarmManager.GetEnterpriseOnStructure<T>(enterpriseID).Sum(p => p.PercentageOfEnterprise[monthGrazed]);
            }

            return percentageOnStructures;
        }

        /// <summary>
        /// Gets a percentage of the crop fed to the specificed enterprise.
        /// </summary>
        /// <param name="month">The month being fed out.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="storedPriorGrazing">if set to <c>true</c> [stored prior grazing].</param>
        /// <param name="animalsGrazing">The animals grazing.</param>
        /// <returns>Monthly proportion fed to the enterprise</returns>
        private MonthDataDouble GetProportionFedToEnterprise(MonthEnum month, DefoliationFateEnum destination, bool storedPriorGrazing, CropGrazedByEnterpriseType animalsGrazing)
        {
            MonthDataDouble proportionFed = new MonthDataDouble();
            MonthDataDouble percentageOnStructures;

            if (storedPriorGrazing)
            {
                // Stored feed is spread over the months the enterprise uses the matching structure
                // or grazes pasture.
                percentageOnStructures = new MonthDataDouble();

                if (destination == DefoliationFateEnum.Feedpad)
                {
                    percentageOnStructures = this.GetPercentageOnStructure<Feedpad>(animalsGrazing.EnterpriseID);
                }
                else if (destination == DefoliationFateEnum.Multiple)
                {
                    percentageOnStructures = this.GetPercentageOnStructure<InShedFeed>(animalsGrazing.EnterpriseID);
                }
                else if (destination == DefoliationFateEnum.Winteringpadbarn)
                {
                    percentageOnStructures = this.GetPercentageOnStructure<WinteringPad>(animalsGrazing.EnterpriseID);
                }
                else if (destination == DefoliationFateEnum.Onpastoralblocks)
                {
                    foreach (MonthEnum grazingMonth in MonthEnumEnumerator.GetValues())
                    {
                        foreach (BaseBlock block in this._block.FarmManager.Blocks)
                        {
                            foreach (EnterpriseOnBlock enterprise in block.EnterpriseManager.Where(p => p.Enterprise.Id == animalsGrazing.EnterpriseID))
                            {
                                if (block.FarmManager.IsGrazingPastureOnMonth(enterprise, grazingMonth) == true)
                                {
                                    // A month scores 100 when any block has the enterprise grazing
                                    // pasture then; the break only leaves the enterprise loop.
                                    percentageOnStructures[grazingMonth] = 100;
                                    break;
                                }
                            }
                        }
                    }
                }

                double totalPercent = percentageOnStructures.Sum();
                // With no months in use, every proportion stays 0 and nothing is fed.
                if (totalPercent > 0)
                {
                    foreach (MonthEnum demandMonth in MonthEnumEnumerator.GetValues())
                    {
                        // Grazed percent times the month's share of total use. At 50% over four
                        // equal months, each month gets 0.125.
                        proportionFed[demandMonth] = animalsGrazing.GrazedPercentage * percentageOnStructures[demandMonth] / totalPercent / 100;
                    }
                }
            }
            else
            {
                // Feed not stored goes wholly to the defoliation month; 50% gives 0.5.
                proportionFed[month] = animalsGrazing.GrazedPercentage / 100;
            }

            return proportionFed;
        }

        /// <summary>
        /// Adds the crop removed defoliation.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="storedPriorGrazing">if set to <c>true</c> [stored prior grazing].</param>
        /// <param name="animalsGrazing">The animals grazing.</param>
        /// <param name="metabolicEnergy">Metabolisable energy kj/kg dry matter</param>
        /// <param name="digestibility">Digestability control for material</param>
        /// <param name="dryMatterRemoved">Dry matter removed</param>
        /// <param name="wetWeight">Wet weight of the dry material</param>
        /// <param name="nutrientsRemoved">Nutrient material removed</param>
        private void AddCropRemovedDefoliation(MonthEnum month, DefoliationFateEnum destination, bool storedPriorGrazing,
            CropGrazedByEnterpriseType animalsGrazing, double metabolicEnergy, double digestibility, double dryMatterRemoved, double wetWeight, CompositeNutrient nutrientsRemoved)
        {
            // Monthly shares of this enterprise; the single-month supplement below uses only the
            // defoliation month's share.
            MonthDataDouble proportionFed = this.GetProportionFedToEnterprise(month, destination, storedPriorGrazing, animalsGrazing);

            SupplementComponent supplement = new SupplementComponent 
            { 
                DryMatter = dryMatterRemoved * proportionFed[month],
                MetabolizableEnergy = metabolicEnergy * proportionFed[month],
                Digestibility = digestibility 
            };

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                supplement.Nutrients[nutrient].Value += nutrientsRemoved[nutrient].Value * proportionFed[month];
            }

            LivestockEnterprise livestockEnterprise = this._block.FarmManager.GetEnterprise( animalsGrazing.EnterpriseID );
            // Stored feed is spread month by month from the whole removal; otherwise only the
            // defoliation month's supplement is used.
            Func<MonthData<SupplementComponent>> getProportionedStoredFeeding = () =>
            {
                if (storedPriorGrazing)
                {
                    SupplementComponent component = new SupplementComponent
                    {
                        DryMatter = dryMatterRemoved,
                        MetabolizableEnergy = metabolicEnergy,
                        Nutrients = nutrientsRemoved,
                        Digestibility = digestibility
                    };
                    return this.GetProportionedStoredFeeding( component, proportionFed );
                }
                else
                {
                    return this.GetProportionedStoredFeeding( month, supplement );
                }
            };

            if (destination == DefoliationFateEnum.Onpastoralblocks)
            {
                // On pastoral blocks, months with nutrients are added to animals on blocks for the
                // block area and also added to SupplementDistributedToBlocks.
                MonthData<SupplementComponent> components = getProportionedStoredFeeding.Invoke();
                foreach( KeyValuePair<MonthEnum, SupplementComponent> component in components )
                {
                    if( component.Value.Nutrients.Sum() > 0 )
                    {
                        this._block.FarmManager.AnimalsOnBlock.AddCropDefoliation(component.Key, livestockEnterprise, destination, component.Value, this._block.Area);
                        foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                        {
                            this.SupplementDistributedToBlocks[nutrient].Value += nutrientsRemoved[nutrient].Value * proportionFed[component.Key];
                        }
                    }
                }

                // Wet weight for the defoliation month is scaled by block area.
                livestockEnterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.WetWeight += wetWeight * this._block.Area * proportionFed[month];
                livestockEnterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.WetWeight += wetWeight * this._block.Area * proportionFed[month];
            }
            else
            {
                MonthData<SupplementComponent> components = getProportionedStoredFeeding.Invoke();
                // Other destinations add each month's component to animals on structures, with no
                // area argument.
                foreach (KeyValuePair<MonthEnum, SupplementComponent> component in components)
                {
                    if (component.Value.Nutrients.Sum() > 0)
                    {
                        this._block.FarmManager.AnimalsOnStructure.AddCropDefoliation(component.Key, livestockEnterprise, destination, component.Value);
                    }
                }
            }

            // The enterprise greenhouse source receives the defoliation month's share of the dry
            // matter.
            this.YieldEmissionsGHG.AddGhGSourceValue(GreenhouseGasEnergyHelper.EnterpriseToGhGSource(livestockEnterprise), dryMatterRemoved * proportionFed[month]);
        }

        /// <summary>
        /// Gets the proportioned stored feeding.
        /// </summary>
        /// <param name="month">The month being fed out.</param>
        /// <param name="component">The component.</param>
        /// <returns>Component allocated to the month</returns>
        private MonthData<SupplementComponent> GetProportionedStoredFeeding( MonthEnum month, SupplementComponent component )
        {
            // Only the given month holds the component; other months keep their defaults.
            MonthData<SupplementComponent> monthComponent = new MonthData<SupplementComponent>();
            monthComponent[month] = component;
            return monthComponent;
        }

        /// <summary>
        /// Gets a monthly proportioned component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="proportionFed">The proportion fed.</param>
        /// <returns>Component proportioned over the months</returns>
        private MonthData<SupplementComponent> GetProportionedStoredFeeding(SupplementComponent component, MonthDataDouble proportionFed)
        {
            MonthData<SupplementComponent> monthComponent = new MonthData<SupplementComponent>();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Each month gets the component scaled by that month's share, with digestibility
                // unchanged.
                SupplementComponent componentTemp = new SupplementComponent
                {
                    DryMatter = component.DryMatter * proportionFed[month], 
                    MetabolizableEnergy = component.MetabolizableEnergy * proportionFed[month],
                    Digestibility = component.Digestibility
                };

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    componentTemp.Nutrients[nutrient].Value += component.Nutrients[nutrient].Value * proportionFed[month];
                }

                monthComponent[month] = componentTemp;
            }
            return monthComponent;
        }

        /// <summary>
        /// Calculated the growing of the pasture due to rate of nutrient uptake coefficients
        /// </summary>
        /// <param name="land">Land usage for the month</param>
        /// <param name="pasture">Pasture details</param>
        /// <param name="nutrientConcentration">Concentration of nutrients the pasture has been exposed to</param>
        /// <param name="nitrogenConcentration">Proportion of nitrogen the pasture has been uptaken</param>
        /// <param name="temperature">Thermaltime temperature coefficient</param>
        /// <param name="moisture">Moisture availabilty for uptake coefficient</param>
        /// <param name="fertiliserNitrogenCurrent">Nitrogen applied in the current month</param>
        /// <param name="fertiliserNitrogenPrevious">Nitrogen applied in the previous month</param>
        /// <param name="topYield">Total top yield</param>
        /// <param name="defoliationYield">Yield grown in the month</param>
        /// <returns>Top Yield of crop</returns>
        private double GrowingPastureType(CropLandUsage land, PastureNutrients pasture, CompositeNutrient nutrientConcentration, double nitrogenConcentration,
            double temperature, double moisture, double fertiliserNitrogenCurrent, double fertiliserNitrogenPrevious, double topYield, ref double defoliationYield)
        {
            // a blends a temperature-only term with a nitrogen-driven term, b ramps growth up
            // after sowing, and c is the month's growth in kg per hectare.
            double a = 0;
            double b = 1;
            double c = 0;

            // creating growth potential wrt water and temperature
            if (land.CropUsed == CropSeqNumEnum.Annualryegrass )  // Annual Ryegrass
            {
                // Annual ryegrass growth uses temperature limited to 0–1.6, times moisture. The
                // ramp is 0.3 in the first month, 0.7 in the second, then 1.
                c = 1.1 * Math.Min(1.6, Math.Max(0, temperature - 0.0)) * moisture;
                if (land.MonthsAfterCropSowen == 1)
                {
                    b = 0.3;
                }
                else if (land.MonthsAfterCropSowen == 2)
                {
                    b = 0.7;
                }
            }
            else
            {
                if (land.CropUsed == CropSeqNumEnum.Cutandcarry)
                {
                    // Cutandcarry takes a = 1, so only the temperature term counts; other crops
                    // take 0.15.
                    a = 1;  //Nitrogen factor
                }
                else if (land.CropUsed == CropSeqNumEnum.Cutandcarry)
                {
                    a = 0; //Nitrogen Factor
                }
                else
                {
                    a = 0.15;
                }

                // Temperature and moisture give up to 1.2 × 1.4, and fertiliser nitrogen averaged
                // over two months adds more. At temperature 1, moisture 1, and 40 and 20 kg N,
                // this is 0.96 + 0.45 = 1.41.
                double nitrogenFactor = 1.2 * Math.Min(1.4, Math.Max(0, temperature - 0.2) * moisture) + 0.015 * (fertiliserNitrogenCurrent * 0.5 + fertiliserNitrogenPrevious * 0.5) * temperature * moisture;  
                
                // The nitrogen factor is capped at 2.
                if (nitrogenFactor > 2)
                {
                    nitrogenFactor = 2;
                }

                // Continuing the example: 1.9 × 0.3 × 0.15 + 1.41 × 0.85 = 1.284.
                c = 1.9 * Math.Min(1.2, Math.Max(0, temperature - 0.7) * moisture) * a + nitrogenFactor * (1 - a);

                // The ramp is 0.25, 0.5 and 0.75 over the first three months after sowing, then 1.
                if (land.MonthsAfterCropSowen == 1)
                {
                    b = 0.25;
                }
                else if (land.MonthsAfterCropSowen == 2)
                {
                    b = 0.5;
                }
                else if (land.MonthsAfterCropSowen == 3)
                {
                    b = 0.75;
                }
            }

            if (c < 0)
            {
                c = 0;
            }
            else
            {
                // Growth is scaled by the ramp and 1000; in the first month the example gives
                // 1.284 × 0.25 × 1000 = 321 kg.
                c *= b * 1000;
            }
            // The month's growth replaces defoliationYield, which the caller holds by reference.
            defoliationYield = c;
            pasture.ApplyPastureUptake(c, nitrogenConcentration, nutrientConcentration, b);


            // Returns the top yield passed in plus this month's growth.
            return topYield + c;
        }

        /// <summary>
        /// Setups up the total uptake of nutrients for the crop
        /// </summary>
        /// <param name="cropType">The CropType</param>
        /// <param name="productYield">The Crop's Product Yield</param>
        /// <param name="topYield">The Crop's Top Yield</param>
        /// <param name="rootYield">The Crop's Root Yield</param>
        /// <param name="residualYield">The Crop's Residue Yield</param>
        /// <param name="pastureNutrients">The TopNutrients</param>
        private void SetupCropMaxNutrientUptake(CropSeqNumEnum cropType, double productYield, double topYield, double rootYield, double residualYield, PastureNutrients pastureNutrients)
        {
            // Maximum pools are rebuilt from scratch for each crop set up.
            pastureNutrients.Top.MaxYield = topYield;
            pastureNutrients.Product.MaxYield = productYield;
            pastureNutrients.Top.MaxNutrients.Zero();
            pastureNutrients.Root.MaxNutrients.Zero();
            pastureNutrients.Residue.MaxNutrients.Zero();
            pastureNutrients.Product.MaxNutrients.Zero();

            // 0.01 turns table percentages into fractions. For fresh-basis crops it is divided by
            // k_DM; with k_DM 0.2 it becomes 0.05.
            double totalRatio = 0.01;
            
            if ( CropData.GetCropData(cropType, CropDataEnum.Crop_dryfresh) == 2)
            {
                totalRatio = 1 / CropData.GetCropData(cropType, CropDataEnum.Crop_k_DM) * totalRatio;
            }

            CropCategoriesEnum cropCategory = (CropCategoriesEnum)CropData.GetCropData(cropType, CropDataEnum.Crop_Category);
            double rootFactor = 0;
            double productNutrient = 0;
            double residualNutrient = 0;
            double topNutrients = 0;
            double rootNutrient = 0;
            CompositeNutrient productPercentages = new CompositeNutrient();
            CompositeNutrient residuePercentages = new CompositeNutrient();

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Root factors depend on the crop category; any category not listed uses the
                // general factor.
                switch (cropCategory)
                {
                    case CropCategoriesEnum.Grain:
                        rootFactor = BlockModelHelper.GetCerealsRootNutrientFactor(nutrient);
                        break;
                    case CropCategoriesEnum.VegLegumes:
                        rootFactor = BlockModelHelper.GetLegumesRootNutrientFactor(nutrient);
                        break;
                    case CropCategoriesEnum.VegRoot:
                        rootFactor = BlockModelHelper.GetRootNutrientFactor(nutrient);
                        break;
                    case CropCategoriesEnum.Seed:
                        rootFactor = BlockModelHelper.GetSeedRootNutrientFactor(nutrient);
                        break;
                    default:
                        rootFactor = BlockModelHelper.GetOtherRootNutrientFactor(nutrient);
                        break;
                }

                if (nutrient == NutrientEnum.N)
                {
                    if (cropCategory == CropCategoriesEnum.GreenManure)
                    {
                        // Green manure keeps all nitrogen in the residue, at the tops
                        // concentration.
                        residualNutrient = residualYield * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Tops) / 100;
                        productNutrient = 0;
                        topNutrients = 0;
                    }
                    else
                    {
                        double totalYield = topYield + productYield + residualYield;
                        // Nitrogen of the whole crop at the tops concentration, minus stover
                        // nitrogen at the stover concentration, is split between product and top
                        // by yield. With 8000 kg product, 8000 kg residue, 2% and 1%, product gets
                        // 320 - 80 = 240 kg.
                        double residualPortion = totalYield * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Tops) / 100;
                        residualNutrient = residualYield * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Stover) / 100;
                        residualPortion -= residualNutrient;
                        totalYield = topYield + productYield;

                        productNutrient = residualPortion * productYield / totalYield;
                        topNutrients = residualPortion * topYield / totalYield;
                    }

                    // Root nitrogen uses the root concentration directly.
                    rootNutrient = rootYield * CropData.GetCropData(cropType, CropDataEnum.Crop_Nconc_Roots) / 100;
                }
                else
                {
                    double residuePercent = 0;
                    double productPercent = 0;

                    switch (nutrient)
                    {
                        case NutrientEnum.P:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_P_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_P_prod) * totalRatio;
                            break;
                        case NutrientEnum.K:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_K_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_K_prod) * totalRatio;
                            break;
                        case NutrientEnum.S:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_S_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_S_prod) * totalRatio ;
                            break;
                        case NutrientEnum.Ca:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Ca_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Ca_prod) * totalRatio;
                            break;
                        case NutrientEnum.Mg:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Mg_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Mg_prod) * totalRatio;
                            break;
                        case NutrientEnum.Na:
                            residuePercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Na_res) * totalRatio;
                            productPercent = CropData.GetCropData(cropType, CropDataEnum.Crop_Na_prod) * totalRatio;
                            break;
                        case NutrientEnum.H:
                            // The H value comes from the percentages already stored in this loop,
                            // so it only sees P, K, S, Ca, Mg and Na when they come before H in
                            // NutrientEnum.
                            residuePercent = this.CalculateEC(residuePercentages, CropData.GetCropData(cropType, CropDataEnum.Crop_Cl_res));
                            productPercent = this.CalculateEC(productPercentages, CropData.GetCropData(cropType, CropDataEnum.Crop_Cl_prod));
                            break;
                        default:
                            residuePercent = 0;
                            productPercent = 0;
                            break;
                    }

                    // Stored as percentages for CalculateEC.
                    residuePercentages[nutrient].Value = residuePercent * 100;
                    productPercentages[nutrient].Value = productPercent * 100;

                    productNutrient = productYield * productPercent;
                    // Top nutrients use the product fraction.
                    topNutrients = topYield * productPercent;

                    if (cropCategory == CropCategoriesEnum.GreenManure)
                    {
                        // Green manure residue uses the product fraction, because it holds the
                        // whole crop.
                        residualNutrient = residualYield * productPercent;   //&H9082
                    }
                    else
                    {
                        residualNutrient = residualYield * residuePercent;      //&H9081
                    }

                    // Roots use the product fraction when there is a top yield, otherwise the
                    // residue fraction, each times the root factor.
                    if (topYield > 0)
                    {
                        rootNutrient = rootYield * productPercent * rootFactor;
                    }
                    else
                    {
                        rootNutrient = rootYield * residuePercent * rootFactor;
                    }
                }

                pastureNutrients.Top.MaxNutrients[nutrient].Value = topNutrients;
                pastureNutrients.Root.MaxNutrients[nutrient].Value = rootNutrient;
                pastureNutrients.Product.MaxNutrients[nutrient].Value = productNutrient;
                pastureNutrients.Residue.MaxNutrients[nutrient].Value = residualNutrient;
            }
        }

        /// <summary>
        /// Calcualtes Ec
        /// </summary>
        /// <param name="productNutrients">Product to calculate from</param>
        /// <param name="cl">Chloride component</param>
        /// <returns>EC to kg/kg</returns>
        private double CalculateEC(CompositeNutrient productNutrients, double cl)
        {
            // SupplementsModel returns EC per tonne, and dividing by 1000 turns it into per kg.
            return SupplementsModel.CalculateEC(productNutrients[NutrientEnum.P].Value, productNutrients[NutrientEnum.K].Value, productNutrients[NutrientEnum.S].Value, productNutrients[NutrientEnum.Ca].Value, productNutrients[NutrientEnum.Mg].Value, productNutrients[NutrientEnum.Na].Value, cl) / 1000;
        }

        /// <summary>
        /// Adds the dung from the animals on the stock unit for the crop month
        /// </summary>
        /// <param name="land">Land data for crop in the month</param>
        /// <param name="dung">Animal dung</param>
        private void AddAnimalDung(CropLandUsage land, CompositeNutrient dung)
        {
            // Dung stays in the month given rather than moving to the next month.
            land.ResidualStoverNutrients.PlusEquals(dung);
            // Dung adds 0.2 × its nitrogen to KoStover, so after SetLandKoStover it counts with
            // weight 0.2 in the average.
            land.KoStover += 0.2 * dung[NutrientEnum.N].Value;
        }

        /// <summary>
        /// Calculates the monthly uptake for NPKS and metabolizable energy
        /// </summary>
        /// <param name="current">Current crop land data</param>
        /// <param name="previous">Previous crop land data</param>
        /// <returns>Monthly uptake for NPKS</returns>
        private double CalculateMonthlyUptake(CropLandUsage current, CropLandUsage previous)
        {
            // Fallow states and NoUptake months take up nothing, and pasture and cut and carry
            // take their full maximum share each month.
            if (current.CropUsed == CropSeqNumEnum.Cultivatedfallow || current.CropUsed == CropSeqNumEnum.Grazed)
            {
                return 0;
            }

            if (current.NoUptake)
            {
                return 0;
            }

            if (new CropSeqNumEnum[] { CropSeqNumEnum.Grazedpasture, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Cutandcarry }.Contains(current.CropUsed))
            {
                return 1;
            }

            double uptakeCurrent = current.ProportionOfTotalUptake;
            double uptakePrevious = previous.ProportionOfTotalUptake;
            double monthlyUptake = 0;

            // Both proportions round up to 1 above 0.95, as in CalculateProportionOfTotalUptake.
            if (uptakeCurrent > 0.95)
            {
                uptakeCurrent = 1;
            }

            if (uptakePrevious > 0.95)
            {
                uptakePrevious = 1;
            }

            // The first month after sowing takes its full proportion; later months take the
            // increase, so 0.3 to 0.55 gives 0.25.
            if (current.MonthsAfterCropSowen == 1)
            {
                monthlyUptake = uptakeCurrent;
            }
            else
            {
                monthlyUptake = uptakeCurrent - uptakePrevious;
            }

            // A drop, for example after rescaling, gives no uptake rather than a negative one.
            if (monthlyUptake < 0)
            {
                monthlyUptake = 0;
            }

            return monthlyUptake;
        }

        /// <summary>
        /// Adjusts the proportion of uptake due to a post defoliation crop not having enough standing crop to complete the rate of nutrient uptake.
        /// </summary>
        /// <param name="land">Land data to adjust</param>
        /// <param name="endMonth">The end month in the assessment</param>
        private void AdjustProportionOfUptake(CropLandUsage land, int endMonth)
        {
            // tempI steps back from land.Index as globalMonth steps back from endMonth, and stored
            // values are read from tempI and tempI + 1.
            int tempI = land.Index;
            int startCropMonth = land.Index - land.MonthsAfterCropSowen;   // Crop not starting at the same point of cultivation practice
            CropLandUsage current = null;

            // With land.Index 10, MonthsAfterCropSowen 6 and endMonth 12: month 12 gets 1, month
            // 11 averages months 8 and 9, and month 4 averages months 1 and 2.
            for (int globalMonth = endMonth; globalMonth >= startCropMonth; globalMonth--)
            {
                tempI--;

                current = this.LandManagement.Get(globalMonth);

                if (globalMonth == endMonth)
                {
                    current.ProportionOfTotalUptake = 1;
                }
                else if (tempI == 0)
                {
                    // tempI values 0, -1 and -2 map to the sowing month's value, half of it, and
                    // 0.
                    current.ProportionOfTotalUptake = this.LandManagement.Get(startCropMonth).ProportionOfTotalUptake;
                }
                else if (tempI == -1)
                {
                    current.ProportionOfTotalUptake = this.LandManagement.Get(startCropMonth).ProportionOfTotalUptake / 2;
                }
                else if (tempI == -2)
                {
                    current.ProportionOfTotalUptake = 0;
                }
                else
                {
                    current.ProportionOfTotalUptake = (this.LandManagement.Get(tempI).ProportionOfTotalUptake + this.LandManagement.Get(tempI + 1).ProportionOfTotalUptake) / 2;
                }
            }
        }

        /// <summary>
        /// Gets the duration of the silage FC
        /// </summary>
        /// <param name="cropIndex">Index of crop</param>
        /// <returns>Duration in months</returns>
        private int GetFCDuration(CropSeqNumEnum cropIndex)
        {
            // Fixed durations for the five fodder crops; any other crop gets 4.
            switch (cropIndex)
            {
                case CropSeqNumEnum.Forageoatsautumn:
                    return 5;
                case CropSeqNumEnum.Kale:
                    return 3;
                case CropSeqNumEnum.Maizesilage:
                    return 4;
                case CropSeqNumEnum.Forageoatsspring:
                    return 3;
                case CropSeqNumEnum.Foragebarleyspring:
                    return 3;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Clears the class variables
        /// </summary>
        private void ResetClassVariables()
        {
            // Every accumulator is replaced and land results are cleared. YieldAdjustments and
            // SeedlingAdjustments are left as they are.
            this.Uptake = new YearDataNutrient( CropYearData.CROP_YEARS );
            this.YieldEmissionsGHG = new GhGOnCropBlock();
            this.TotalNitrogenUptake = new CropYearData();
            this.AssessmentStartPlantNutrients = new CompositeNutrient();
            this.AssessmentEndPlantNutrients = new CompositeNutrient();
            this.SupplementRemoved = new CompositeNutrient();
            this.DefoliationExported = new CompositeNutrient();
            this.SupplementDistributedToBlocks = new CompositeNutrient();
            this.LandManagement.ResetLandCalculatedData();
        }

        /// <summary>
        /// Allocate the Dry Matter Greenhouse gas source using crop grazed
        /// </summary>
        /// <param name="yield">kgDM ha produce as Crop yield</param>
        private void AllocateDMgsourceCrop(double yield)
        {
            // Adds the grazed dry matter to the crop source, without any farm-animal share.
            Dictionary<GhGSourceEnum, double> ghgs = this.YieldEmissionsGHG.GhGSource;
            ghgs[GhGSourceEnum.Crop] = ghgs[GhGSourceEnum.Crop] + yield;
        }

        /// <summary>
        /// Allocate the Dry Matter Greenhouse gas source using Farm animals
        /// </summary>
        /// <param name="yield">kgDM ha produce as Crop yield</param>
        /// <param name="animals">Animal data</param>
        private void AllocateDMgsourceAnimal(double yield, EnterpriseOnBlockManagement animals)
        {
            // The farm-animal share is their total percentage of pasture eaten; at 30% and 20%,
            // half the yield goes to the crop source and the rest is split by
            // AddRatioPastureConsumedFromAnimals.
            double animalPortion = animals.Sum(p => p.PercentageOfPastureConsumed) / 100;
            Dictionary<GhGSourceEnum, double> ghgs = this.YieldEmissionsGHG.GhGSource;
            ghgs[GhGSourceEnum.Crop] = ghgs[GhGSourceEnum.Crop] + yield * (1 - animalPortion);
            this.YieldEmissionsGHG.AddRatioPastureConsumedFromAnimals( yield, animals );
        }

        /// <summary>
        /// Determines the utilisation proportion from a fodder crop
        /// </summary>
        /// <param name="cropUsed">Crop index used</param>
        /// <param name="yield">Crop dry matter</param>
        /// <returns>Utilisation proportion</returns>
        private double GetFodderUtilisationProportion(CropSeqNumEnum cropUsed, double yield)
        {
            // Linear harvest relation on yield with a floor of 0.3 and no upper limit.
            double dmproportion = CropData.GetCropData(cropUsed, CropDataEnum.Crop_a_Harvest) + CropData.GetCropData(cropUsed, CropDataEnum.Crop_b_harvest) * yield;
            if (dmproportion < 0.3)
            {
                dmproportion = 0.3;
            }

            return dmproportion;
        }

        /// <summary>
        /// Determines the number of defoliations for a sowing of fodder crop
        /// </summary>
        /// <param name="land">Land usage of the sowing</param>
        /// <returns>Number of defoliations to harvest</returns>
        private double SowFodderCrop(CropLandUsage land)
        {
            // Counts Defoliation and Enduptake months after sowing, skips months with no option,
            // and stops at the first month with any other option.
            double swedesHarvested = 0;
            foreach (CropLandUsage check in this.LandManagement)
            {
                if (check.Index > land.Index)
                {
                    if (check.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                    {
                        swedesHarvested++;
                    }
                    else if (check.CropDetail.ManagementOption == CropManagementEnum.Enduptake)
                    {
                        swedesHarvested++;
                    }
                    else if (check.CropDetail.ManagementOption != CropManagementEnum.Undefined)
                    {
                        break;
                    }
                }
            }

            // Returns at least 1, so the per-cut yield divisions in ApplyCropManagement never
            // divide by 0.
            if (swedesHarvested == 0)
            {
                return 1;
            }

            return swedesHarvested;
        }

        /// <summary>
        /// Applies senecense in pastures capture all excess in root and top growth as a senecense residual
        /// </summary>
        /// <param name="land">Land Usage</param>
        /// <param name="pastureNutrients">Pasture nutrients to strip down to maximum</param>
        private void SenescencePasture(CropLandUsage land, PastureNutrients pastureNutrients)
        {
            double excess = 0;
            // Top yield above the pasture maximum is trimmed, and the same share of each nutrient
            // goes to next month's stover. At 6000 kg with a maximum of 5000, one sixth is
            // removed.
            if (pastureNutrients.Top.Yield > pastureNutrients.MaxYield)
            {
                CompositeNutrient topResidual = new CompositeNutrient();
                double proportion = (pastureNutrients.Top.Yield - pastureNutrients.MaxYield) / pastureNutrients.Top.Yield;
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    excess = pastureNutrients.Top.Nutrients[nutrient].Value * proportion;
                    topResidual[nutrient].Value = excess;
                    pastureNutrients.Top.Nutrients[nutrient].Value -= excess;
                }

                pastureNutrients.Top.Yield = pastureNutrients.MaxYield;
                this.AddResidualStover(land, topResidual);
            }

            {
                CompositeNutrient rootResidual = new CompositeNutrient();
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Each root nutrient above its maximum loses the excess to next month's root
                    // residual.
                    if (pastureNutrients.Root.Nutrients[nutrient].Value > pastureNutrients.Root.MaxNutrients[nutrient].Value)
                    {
                        excess = pastureNutrients.Root.Nutrients[nutrient].Value - pastureNutrients.Root.MaxNutrients[nutrient].Value;
                        rootResidual[nutrient].Value = excess;
                        pastureNutrients.Root.Nutrients[nutrient].Value -= excess;
                    }
                }

                // Called even when nothing was in excess; in the final month nothing moves.
                this.AddResidualRoots(land, rootResidual);
            }
        }

        /// <summary>
        /// Sets the Residue emissions for the block
        /// </summary>
        /// <param name="cropUsed">Crops type</param>
        /// <param name="residualTreatment">How residue is dealt with</param>
        /// <param name="residue">PastureElement residue</param>
        private void BlockResidueEmissions(CropSeqNumEnum cropUsed, CropResiduesEnum residualTreatment, PastureElement residue)
        {
            double ch4 = 0;
            double n2o = 0;
            // CH4 and N2O for the residue come from its yield, its nitrogen and the treatment,
            // then are added to the block.
            this._block.FarmManager.GreenhouseGas.BlockCropResidueEmissions(residualTreatment, cropUsed, residue.Yield, residue.Nutrients[NutrientEnum.N].Value, ref ch4, ref n2o);
            this._block.AddCropGreenHouseResidue(ch4, n2o);
        }

        /// <summary>
        /// Applies the nutrient uptake on a monthly and assessment period end.
        /// </summary>
        /// <param name="land">Land being assessed</param>
        /// <param name="pastureNutrients">Pasture Nutrients instance</param>
        private void ApplyMonthlyEndUptake(CropLandUsage land, PastureNutrients pastureNutrients)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Records the pasture's uptake for this month, then updates total uptake as
                // ApplyEndUptake does.
                this.Uptake[land.Year][land.Month][nutrient].Value = pastureNutrients.GetUptake(nutrient);
            }

            this.ApplyEndUptake(land, pastureNutrients);
        }

        /// <summary>
        /// Applies the nutrient uptake on the final month of the assessment period end.
        /// </summary>
        /// <param name="land">Land being assessed</param>
        /// <param name="pastureNutrients">Pasture nutrients</param>
        private void ApplyEndUptake(CropLandUsage land, PastureNutrients pastureNutrients)
        {
            double uptake = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                uptake = pastureNutrients.GetTotalUptake(nutrient);
                // In the final month, total uptake is stored as end plant nutrients for the
                // assessment year, otherwise as start plant nutrients.
                if( land.Month == this.LandManagement.FinalMonth)
                {
                    if( this.IsCurrentAssessmentYear( land.Year ) )
                    {
                        this._endPlantNutrients[nutrient].Value = uptake;
                    }
                    else
                    {
                        this._startPlantNutrients[nutrient].Value = uptake;
                    }
                }

                if (nutrient == NutrientEnum.N)
                {
                    // Total nitrogen uptake is recorded for every month this runs.
                    this._totalUptakeOfNitrogen[land.Year][land.Month] = uptake;
                }
            }
        }

        /// <summary>
        /// Sets the Crop and Pasture biomass to kg Ds/kg N Ds for the Ko equation
        /// </summary>
        private void SetLandKoStover()
        {
            double factor = 0;
            // The prior-usage record is handled first, then every monthly record.
            factor = this.PriorUsageOfLand.ResidualStoverNutrients[NutrientEnum.N].Value;
            if (factor > 0)
            {
                // Dividing the weighted sum by stover nitrogen gives a weighted average; records
                // with no stover nitrogen keep their sum.
                this.PriorUsageOfLand.KoStover /= factor;
            }

            foreach (CropLandUsage usage in this.LandManagement)
            {
                factor = usage.ResidualStoverNutrients[NutrientEnum.N].Value;
                if (factor > 0)
                {
                    usage.KoStover /= factor;
                }
            }
        }
        #endregion
    }
}
