using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Fodder crop area that takes its climate, soil and drainage from an area-weighted average of
    /// the pastoral blocks it rotates through, and is treated as grazed by farm animals.
    /// </summary>
    internal class FodderCropBlock : CropBlock
    {

        
        #region fields
        private readonly SoilDrainageType           _soilDrainage;
        private DrainageClassEnum                   _currentProfileDrainageClass;
        #endregion

        #region properties

        public override bool InitialGrazingAlwaysAllowed
        {
            get { return true;} 
        }
        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.FodderCrop; }
        }
        public override bool HasAnimalsEatingPasture
        {
            get { return true; }
        }
        public override bool IsSourceOfRiparianRunOff
        {
            get {return true; }
        }
        #endregion

        #region constructors
        public FodderCropBlock(FodderCropBlockType block, FarmManagement analysis) : base( block, analysis)
        {
            _soilDrainage = new SoilDrainageType();
        }
        #endregion

        #region implementenation of IOverseerBlock
        public override void PreCalculate()
        {
            // The block properties must be averaged onto the schema block before
            // DelayedConstructor builds the soil from it, and the clay value is applied only after
            // that because the constructor would otherwise overwrite it.
            double clay =  ApplyBlockPropertiesFromFarm(Block as FodderCropBlockType);
            DelayedConstructor((ArableCropBlockType) Block, new SoilDrainage(_soilDrainage));
            Soil.ClaySubSoil = clay;
            base.PreCalculate();
        }
        public override DrainageClassEnum GetCurrentProfileDrainageClass()
        {
            return _currentProfileDrainageClass;
        }
        #endregion

        #region implementaion of CropBlock
        public override bool IsFarmAnimalGrazingPasture(CropLandUsage land)
        {
            // when using Prior usage always allow farm animals to graze
            return land.IsDefinedForPriorUsage ? IsFarmAnimalsPriorGrazingPasture(land) : land.IsCropGrazed();
        }
        public override bool IsAnimalGrazingPasture(CropLandUsage land)
        {
            return IsFarmAnimalGrazingPasture(land);
        }
        public override bool IsFarmAnimalsPriorGrazingPasture(CropLandUsage land)
        {
            return true;
        }
        public override EmbodiedCapital GetEmbodiedIrrigation()
        {
            return GetEmbodiedIrrigation(Area);
        }
        public override EmbodiedCapital GetEmbodiedEffluent()
        {
            return GetEmbodiedEffluent(Area);
        }
        protected override Double GetBlockC02Electricity()
        {
            return 0;
        }
        protected override void SetInitialSowenCultivationMonths()
        {
            var priorUsage = CropManager.PriorUsageOfLand;
            priorUsage.CropUsed = CropSeqNumEnum.FodderCropPriorGrazing;
            priorUsage.IsFarmAnimalGrazed = IsFarmAnimalGrazingPasture(priorUsage);

            // Without pastoral fodder area there is no ratio to take, so a fixed 8 years is used.
            if (FarmManager.AreaOfPastoralFodder > 0)
            {
                // Years since sowing scale with the share of pastoral fodder area not in crop,
                // e.g. 20 ha crop over 100 ha gives 10*(1-0.2) = 8 years, or 96 months. A crop
                // area larger than the pastoral area gives a negative result, which is not
                // clamped.
                priorUsage.MonthsAfterCropSowen = (10*(1 - FarmManager.AreaOfFodderCrops/FarmManager.AreaOfPastoralFodder)).Round();
                if (priorUsage.MonthsAfterCropSowen > 10)
                    priorUsage.MonthsAfterCropSowen = 10;
                // Converts years to months only after the cap of 10 years has been applied.
                priorUsage.MonthsAfterCropSowen *= 12;
            }
            else
                priorUsage.MonthsAfterCropSowen = 8* 12;
        }
        protected override void ApplyNitrogenModel()
        {
            // Uses the same rounded 0 to 10 scale as the prior sowing months, but in years, with 8
            // as the fallback.
            Double underlyingPastureCover = 0;
            if (FarmManager.AreaOfPastoralFodder > 0)
                underlyingPastureCover = (10 * (1 - FarmManager.AreaOfFodderCrops / FarmManager.AreaOfPastoralFodder)).Round();
            else
                underlyingPastureCover = 8;
            var fodder = (Block as FodderCropBlockType);

            ApplyNitrogenModel(underlyingPastureCover, DepthLayersEnum.D3060, fodder.LowNMinPasture);
        }
        protected override void ApplyCropManagement()
        {
            base.ApplyCropManagement();
            var myLand = CropManager.LandManagement.Last();
            // Any final crop other than a resowing adds one resowing seed rate and the whole block
            // area to the regrass totals.
            if (myLand.CropUsed != CropSeqNumEnum.FodderCropResowingGrazing && myLand.CropUsed != CropSeqNumEnum.FodderCropResowingCutting)
            {
                SeedWeightDefault += CropData.GetCropData(CropSeqNumEnum.FodderCropResowingGrazing, CropDataEnum.Crop_SeedRate);
                RegrassArea           += Area;
            }
        }
        protected override void ProportionGrazingOverPastureGrowth()
        {
            // no grazing processing needed
        }
        protected override void ProportionGrazingOverPastureGrowth(EnterpriseOnBlockManagement enterprisesOnBlock, MonthEnum month, double pastureProportion)
        {
            // no grazing processing needed
        }
        protected override void CreateAnimalsOnEntepriseManager()
        {
            // nothing need to be done here, all grazing stuff is processed against land data and  
            // enterprise grazing which happens
        }
        protected override void SetAreaUsedAfterCalculation(Double area)
        {
            // fodder crops are grazed so their is no effect on pasture
        }
        /// <summary>
        /// The total block area passed in is ignored in favour of this block's own area.
        /// </summary>
        protected override void PrepareBudget(Double totalBlockArea)
        {
            // fodder crops are planted on the farm and potentially also grazed so we have to pass the area occupied by the block
            base.PrepareBudget(Area);
        }
        protected override Boolean CanApplyGreenHouseGasOrganic(int year, MonthEnum month)
        {
            return true;
        }
        protected override void AddChangeSoilTest(BlockCommentsReportType report)
        {
            // Soil params for fodder crops cannot be changed
        }

        protected override Double GetNitrogenModelInitialMineralisation()
        {
            return 10;
        }
        /// <summary>
        /// Only grazed months get a proportion, and the other months keep whatever value they
        /// already hold. The estimated yield must be non-zero to avoid infinite or NaN proportions.
        /// </summary>
        protected override void CalculatePastureProportions(MonthDataDouble pastureYield, double estimatedPastureYield)
        {
            // account for changes in farm animals runing on this block
            foreach (var cropLandUsage in CropManager.LandManagement.GetLatestAssessment())
                if (cropLandUsage.IsCropGrazed())
                    _pastureProportionPerMonth[cropLandUsage.Month] = pastureYield[cropLandUsage.Month] / estimatedPastureYield;
        }
        /// <summary>
        /// Grazed months share the block among every enterprise in proportion to its share of
        /// pasture consumed, and non-grazed months use the base behaviour.
        /// </summary>
        protected override EnterpriseOnBlockManagement CreateEnterpriseGrazingOnBlock(CropLandUsage land)
        {
            if (land.IsCropGrazed())
            {
                var grazeChange = new List<CropGrazedByEnterpriseType>();
                foreach (var enterpriseOnBlock in EnterpriseManager)
                {
                    var grazeitem = new CropGrazedByEnterpriseType
                                       {
                                           EnterpriseID = enterpriseOnBlock.Enterprise.Id,
                                           GrazedPercentage = enterpriseOnBlock.PercentageOfPastureConsumed
                                       };
                    grazeChange.Add(grazeitem);
                }
                return CreateAnimalsOnBlock(grazeChange);                
            }
            return base.CreateEnterpriseGrazingOnBlock(land);
        }

        protected override EnterpriseOnBlockManagement CreateAnimalsOnBlockPriorGrazing()
        {
            var grazeChange = new List<CropGrazedByEnterpriseType>();
            foreach (var enterpriseOnBlock in EnterpriseManager)
            {
                var grazeitem = new CropGrazedByEnterpriseType
                                   {
                                       GrazedPercentage = enterpriseOnBlock.PercentageOfPastureConsumed,
                                       EnterpriseID = enterpriseOnBlock.Enterprise.Id
                                   };
                grazeChange.Add(grazeitem);
            }
            return CreateAnimalsOnBlock(grazeChange);
        }
        #endregion

        #region private
        /// <summary>
        /// Returns the averaged subsoil clay, or 20 when no clay was found, and writes every other
        /// averaged value onto the schema block. When no pastoral block rotates through, nothing is
        /// written and 0 is returned.
        /// </summary>
        private double ApplyBlockPropertiesFromFarm(FodderCropBlockType fodder)
        {
            double area         = 0.0d;
            double coast        = 0.0d;
            double rain         = 0.0d;
            double temp         = 0.0d;
            double group        = 0.0d;

            double soilOrder    = 0.0d;
            double soilOrderTotal = 0.0d;
            double olsen        = 0.0d;
            double qtk          = 0.0d;
            double qtca         = 0.0d;
            double qtmg         = 0.0d;
            double qtna         = 0.0d;
            double asc          = 0.0d;
            double klp          = 0.0d;
            double clay         = 0.0d;
            double drainageClass= 0.0d;
            double stones       = 0.0d;
            double parent       = 0.0d;
            double puggingFactor= 0.0d;
            double currentProfileDrainageClass = 0.0d;
            double seasonality = 0.0d;
            double peseasonality = 0.0d;
            double pettype = 0.0d;
            foreach (var pastoral in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
            {
                if (pastoral.FodderCropRotatesThrough)
                {
                    area     += pastoral.Area;
                    coast    += pastoral.DistanceFromCoast * pastoral.Area;
                    rain     += pastoral.Climate.MeanAnnualRainFall * pastoral.Area;
                    temp     += pastoral.Climate.MeanAnnualTemperature * pastoral.Area;
                    group    += (int)pastoral.Soil.Description.SoilGroup * pastoral.Area;

                    // Soil order state: 0 means not yet seen, -1 means mixed or undefined, and a
                    // positive value is the single order shared so far. One mismatch or one
                    // undefined order gives -1 for good.
                    if (soilOrder > 0)
                    {
                        if ((int)pastoral.Soil.Description.SoilOrder == soilOrder)
                            soilOrderTotal += (int)pastoral.Soil.Description.SoilOrder * pastoral.Area;
                        else
                        {
                            soilOrderTotal = -1; soilOrder = -1;
                        }
                    }
                    else if (soilOrder == 0)
                    {
                        if (pastoral.Soil.Description.SoilOrder == SoilOrderEnum.NotDefined)
                            soilOrder = -1;
                        else
                        {
                            soilOrder = (int)pastoral.Soil.Description.SoilOrder;
                            soilOrderTotal += (int)pastoral.Soil.Description.SoilOrder * pastoral.Area;
                        }
                    }

                    olsen    += pastoral.Soil.Tests.OlsenP * pastoral.Area;
                    qtk      += pastoral.Soil.Tests.QTK * pastoral.Area;
                    qtca     += pastoral.Soil.Tests.QTCa * pastoral.Area;
                    qtmg     += pastoral.Soil.Tests.QTMg * pastoral.Area;
                    qtna     += pastoral.Soil.Tests.QTNa * pastoral.Area;
                    asc      += pastoral.Soil.Tests.ASC * pastoral.Area;
                    klp      += pastoral.Soil.Settings.KLeachingPotential * pastoral.Area;
                    clay     += pastoral.Soil.ClaySubSoil * pastoral.Area;

                    var d = (int)pastoral.Soil.GetDrainageClass();
                    drainageClass += d * pastoral.Area;
                    puggingFactor += pastoral.DenitrificationPuggingFactor * pastoral.Area;
                    currentProfileDrainageClass += (int)pastoral.GetCurrentProfileDrainageClass() * pastoral.Area;
                    // Stones never exceed 1 after the first addition unless the area is tiny, so
                    // this branch only applies in that narrow case.
                    if (stones == 1)
                        stones += 2 * pastoral.Area;
                    else
                        stones   += (int)pastoral.Soil.Description.DepthToStones * pastoral.Area;
                    // Parent material is coded 1 for consolidated, 2 for unconsolidated and 3 for
                    // not defined. Any other material adds 0 and drags the average down toward
                    // peat.
                    if (pastoral.Soil.Description.ParentMaterial == ParentMaterialEnum.Unconsolidated)
                        parent += 2 * pastoral.Area;
                    else if(pastoral.Soil.Description.ParentMaterial == ParentMaterialEnum.NotDefined)
                        parent += 3 * pastoral.Area;
                    else if (pastoral.Soil.Description.ParentMaterial == ParentMaterialEnum.Consolidated)
                        parent += 1 * pastoral.Area;
                    seasonality += (int)pastoral.Climate.RainfallSeasonalVariation * pastoral.Area;
                    pettype     += (int)pastoral.Climate.AnnualPET * pastoral.Area;
                    peseasonality += (int)pastoral.Climate.PETSeasonalVariation * pastoral.Area;
                }
            }

            if (area > 0)
            {
                fodder.PreCrop               = PreCropManagementEnum.PastureConventional;
                fodder.DistanceFromCoast_km = (coast / area).Round();
                fodder.Climate.MeanAnnualRainfall_mm = (rain / area).Round();
                fodder.Climate.MeanAnnualTemp_C = (temp / area).Round(1);
                fodder.Climate.RainfallSeasonalVariation = ((seasonality / area).Round()).GetEnum<RainSeasonalityEnum>();
                fodder.Climate.AnnualPET = ((pettype / area).Round()).GetEnum<PETEnum>();
                fodder.Climate.SeasonalPETVariation = ((peseasonality / area).Round()).GetEnum<PETSeasonalityEnum>();

                fodder.Soil.SoilTests.OlsenP     = (olsen / area).Round();
                fodder.Soil.SoilTests.QTK        = (qtk   / area).Round();
                fodder.Soil.SoilTests.QTCa       = (qtca  / area).Round();
                fodder.Soil.SoilTests.QTMg       = (qtmg  / area).Round();
                fodder.Soil.SoilTests.QTNa       = (qtna  / area).Round();
                fodder.Soil.SoilTests.ASC        = (asc   / area).Round();

                fodder.Soil.SoilSettings.KLeachingPotential = klp / area;
                // The order is kept only when every contributing block shares it, and the group
                // then comes from soil data rather than from the weighted group average.
                if (soilOrderTotal > 0)
                {
                    fodder.Soil.SoilDescription.SoilOrder = (SoilOrderEnum)(soilOrderTotal / area).Round();
                    fodder.Soil.SoilDescription.SoilGroup = (GetSoilData(Farm.Block.Soil.SoilDataEnum.soiGroup)).Round().GetEnum<SoilGroupEnum>();
                }
                else
                    fodder.Soil.SoilDescription.SoilGroup = (group / area).Round().GetEnum<SoilGroupEnum>();

                fodder.Soil.SoilDescription.DepthToStones   = ((stones / area).Round()).GetEnum<DepthLayersEnum>();

                // Rounded mean code, e.g. 60 ha coded 1 and 40 ha coded 2 give 1.4, which rounds
                // to 1 for consolidated. A mean below 0.5 rounds to 0 and maps to peat.
                parent = (parent/ area).Round();
                if (parent == 1)
                    fodder.Soil.SoilDescription.ParentMaterial = ParentMaterialEnum.Consolidated;
                else if (parent == 2)
                    fodder.Soil.SoilDescription.ParentMaterial = ParentMaterialEnum.Unconsolidated;
                else if (parent == 3)
                    fodder.Soil.SoilDescription.ParentMaterial = ParentMaterialEnum.NotDefined;
                else
                    fodder.Soil.SoilDescription.ParentMaterial = ParentMaterialEnum.PeatOrganic;
                // A zero clay total, meaning no block reported clay, falls back to 20.
                if (clay > 0)
                    clay = ((clay / area)).Round();
                else
                    clay = 20;
                // Drainage classes are averaged as integer enum values and rounded back, so the
                // result may be a class that none of the source blocks has.
                _soilDrainage.ProfileDrainageClass               = (DrainageClassEnum)(drainageClass  / area).Round();
                _currentProfileDrainageClass = (DrainageClassEnum)(currentProfileDrainageClass / area).Round();
                DenitrificationPuggingFactor = ((puggingFactor / area).Round());
            }
            return clay;
        }
        #endregion
    }
}
