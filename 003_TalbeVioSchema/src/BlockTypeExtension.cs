/*
 * Adds behaviour to the XML-serialised block classes that is kept out of the XML: a factory that
 * builds the block subclass matching a BlockTypeEnum value, virtual capability queries, and
 * validation methods marked ValidationRequired that report problems through SchemaValidationHelper
 * into an IErrorContainer keyed by an ErrorValueDictionary. The base BlockType answers its queries
 * conservatively (no effluent, no animals, no grazing, no wetland catchment), and
 * PastoralBlockType overrides them to enable these and to answer from its serialized animal lists,
 * Pasture and SoilDrainage elements. Many checks read child elements through getters that create
 * an empty object when none was set, so they work on a block with no such element. Several
 * validations also read the wider scenario's Management and Resources, which must be populated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    public partial class BlockType
    {
        #region Properties not Exposed to XML

        /// <summary>
        /// Derived from the type instance
        /// </summary>
        [XmlIgnore]
        public virtual BlockTypeEnum TypeOfBlock
        {
            // Returned by any instance whose class does not override this property;
            // PastoralBlockType overrides it with the same value.
            get { return BlockTypeEnum.Pastoral; }
        }

        /// <summary>
        /// Returns if the block is supported as a source of run off from a Riparian section.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsSourceOfRiparianRunOff
        {
            // Base default is true; a subclass can override it to exclude itself from riparian
            // run-off sources.
            get { return true; }
        } 

        /// <summary>
        /// Index of the assessment year in the block's yearly data: year 0, with earlier years at
        /// higher indexes.
        /// </summary>
        [XmlIgnore]
        public int IndexOfAssessmentYear
        {
            // Constant zero, so any caller using this index reads the first entry of the yearly
            // data.
            get { return 0; }
        }
        
        #endregion
        #region Methods
        
        /// <summary>
        /// Generate block with factory pattern but does not guarantee ID's or other requirements
        /// </summary>
        public static BlockType Create(BlockTypeEnum typeOfBlock, string name, double area)
        {
            // Each supported case assigns a block, and any other value throws before Name and
            // Area_ha are set, so block is never dereferenced while null.
            BlockType block = null;
            switch (typeOfBlock)
            {
                case BlockTypeEnum.Cropping:
                    // Cropping blocks start fully cultivated at 100 percent; every other type
                    // keeps its constructor defaults.
                    block = new ArableCropBlockType() { CultivatedAreaPercent = 100 };
                    break;
                case BlockTypeEnum.CutAndCarry:
                    block = new CutAndCarryBlockType();
                    break;
                case BlockTypeEnum.Fodder:
                    block = new FodderCropBlockType();
                    break;
                case BlockTypeEnum.FruitCrop:
                    block = new FruitCropBlockType();
                    break;         
                case BlockTypeEnum.House:
                    block = new HouseBlockType();
                    break;
                case BlockTypeEnum.Pastoral:
                    block = new PastoralBlockType();
                    break;
                case BlockTypeEnum.Riparian:
                    block = new RiparianBlockType();
                    break;
                case BlockTypeEnum.TreeAndScrub:
                    block = new TreeBlockType();
                    break;
                case BlockTypeEnum.Wetland:
                    block = new WetlandsBlockType();
                    break;
                default:
                    // Any enum value without a case above, including an integer cast to
                    // BlockTypeEnum that names no member, ends here.
                    throw new NotSupportedException("This type of block is not currently supported by this schema");
            }
            // Name and area are copied without checks; a blank name or an area below 0.1 ha is
            // accepted here and only reported later by ValidateBlockDetails and ValidateArea.
            block.Name = name;
            block.Area_ha = area;
            return block;
        }

        /// <summary>
        /// Only Pastoral, Cropping, CutAndCarry, FruitCrop and TreeAndScrub return true; Fodder,
        /// House, Riparian, Wetland and any other value fall to false.
        /// </summary>
        public static bool IsBlockStandaloneAllowed(BlockTypeEnum typeOfBlock)
        {
            switch (typeOfBlock)
            {
                case BlockTypeEnum.Pastoral:
                case BlockTypeEnum.Cropping:
                case BlockTypeEnum.CutAndCarry:
                case BlockTypeEnum.FruitCrop:
                case BlockTypeEnum.TreeAndScrub:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is the block allowed to receive this type of effluent application?
        /// </summary>
        public virtual bool IsEffluentApplicationAllowed()
        {
            // Base default; PastoralBlockType returns true. ValidateEffluentApplicationAllowed
            // reports an error when this is false and the block still has effluent applied.
            return false;
        }

        public virtual bool IsFarmAnimalRequired(OverseerAnalysisTypeScenario scenario)
        {
            // The scenario is not consulted; the result just follows IsAnimalsOnBlockRequired, so
            // it is false for the base and true for a pastoral block.
            return IsAnimalsOnBlockRequired();
        }
        public virtual void ApplySupplementFedOn(OverseerAnalysisTypeScenario scenario)
        {

        }


        //Grazing is animals which are actively on the paddock, not grown crops
        public virtual bool IsAnimalGrazing(OverseerAnalysisTypeScenario scenario)
        {
            // The scenario is ignored here; the answer is whatever IsAnimalGrazingSupported
            // returns for this class.
            return IsAnimalGrazingSupported();
        }
        /// <summary>
        /// Does this block require animals on it for calculations to work
        /// </summary>
        public virtual bool IsAnimalsOnBlockRequired()
        {
            return false;
        }
        /// <summary>
        /// Does this block support animal grazing at all (intense or non intense) (Rules for if its required is denoted else where)
        /// </summary>
        public virtual bool IsAnimalGrazingSupported()
        {
            return false;
        }

        public virtual bool IsWetlandCatchmentAllowed()
        {
            // Base default; PastoralBlockType allows a catchment whenever its undrained area is
            // above zero.
            return false;
        }

        /// <summary>
        /// Gets area of the block which can be used as a wetland (sources water from this block)
        /// </summary>
        public virtual double GetWetlandBlockArea()
        {
            // By default the whole block area counts; PastoralBlockType subtracts its drained
            // percentage.
            return Area_ha;
        }

        /// <summary>
        /// Clear animals from block (if animals not required)
        /// </summary>
        public virtual void RemoveAnimalsOnBlock()
        {

        }

      
        /// <summary>
        /// All animals which are on this block and of what type (present year)
        /// </summary>
        public virtual List<AnimalOnBlockType> GetAnimalsOnBlock()
        {
            // A new empty list is returned on every call, so adding to it leaves the block
            // unchanged; PastoralBlockType instead returns its live serialized list.
            return new List<AnimalOnBlockType>();
        }

        public virtual List<AnimalsOnBlockMonthType> GetAnimalGrazingOnBlock()
        {
            return new List<AnimalsOnBlockMonthType>();
        }

        /// <summary>
        /// Returns the pasture type for this block. Defaults to Undefined if no concept
        /// </summary>
        public virtual PastureTypeEnum GetPastureType()
        {
            // Block types without a pasture concept keep this value.
            return PastureTypeEnum.Undefined;
        }

        /// <summary>
        /// Is there a monthly effluent application required in addition to actual effluent application (this may not be the case if we are using accumulation system)
        /// </summary>
        public virtual bool IsEffluentMonthlyApplicationRequired()
        {
            return false;
        }

        /// <summary>
        /// By default a monthly application is allowed for block types which require it. If its a block type which doesnt support it, but its required the scenario.management then decides if its allowed
        /// </summary>
        public virtual bool IsEFfluentMonthlyApplicationAllowed(OverseerAnalysisTypeScenario scenario)
        {
            // Either of two farm-wide settings allows monthly application: liquid effluent
            // disposal set to Sprayinfrequently, or any wintering pad structure with
            // HoldingpondSprayinginfrequently treatment. The block itself is not consulted, and
            // Management and Resources are dereferenced without null checks.
            if (scenario.Management.FarmDairyEffluentSystem.LiquidEffluentDisposal == LiquidEffluentDisposalMethodEnum.Sprayinfrequently)
                return true;
            if (scenario.Resources.ListOfStructures.OfType<WinteringPadStructureType>().Any(p => p.LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayinginfrequently))
                return true;
            return false;

        }

               

        [ValidationRequired]
        public virtual void ValidateEffluentMonthlyApplication(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // All three conditions must hold; since the base IsEffluentMonthlyApplicationRequired
            // is false, a class that does not override it never reaches the
            // BlockEffluentApplication checks, thanks to short-circuiting.
            if (this.IsEffluentMonthlyApplicationRequired() && this.BlockEffluentApplication.IsLiquidEffluentApplied() && this.BlockEffluentApplication.ListOfMonthsEffluentApplied.IsEmpty())
            {
                string msg = string.Format("At least one month of effluent application is required for Block {0} with ID {1}",this.Name,this.ID);
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.MonthlyEffluentApplicationRequired", msg);
            }
        }
        [ValidationRequired]
        public void ValidateEffluentApplicationAllowed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Only blocks that disallow effluent are checked. Liquid takes precedence through
            // else-if: a block with both liquid and solid applications gets only the liquid error.
            if (!this.IsEffluentApplicationAllowed())
            {
                if (this.BlockEffluentApplication.IsLiquidEffluentApplied())
                {
                    string msg = string.Format("Liquid effluent application is not allowed for Block {0} with ID {1}",this.Name,this.ID);
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.InvalidLiquidEffluentApplication", msg);
                }
                else if (this.BlockEffluentApplication.ListOfSolidEffApps.Any())
                {
                    string msg = string.Format("Solid effluent application is not allowed for Block {0} with ID {1}", this.Name, this.ID);
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.InvalidSolidEffluentApplication", msg);
                }
            }
        }
       
        /// <summary>
        /// Validates settings which apply to all block types
        /// </summary>
        [ValidationRequired]
        public void ValidateBlockDetails(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Null, empty and whitespace-only names all count as missing.
            if (String.IsNullOrWhiteSpace(Name))
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.Name", String.Format("Block name for block with the ID of {0} is required",ID));
            }
        }

        [ValidationRequired]
        public virtual void ValidateLimeCapitalYears(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Selects the fertiliser rules whose product is lime and whose BlockID equals this
            // block's ID; the query runs lazily when the loop below enumerates it.
            IEnumerable<LimeType> limeForBlock = from record in scenario.Management.ListOfFertiliserApplicationManagementRules
                                                 where record.NutrientProduct is LimeType && record.BlockID == this.ID
                                                 select record.NutrientProduct as LimeType;
            foreach (LimeType lime in limeForBlock)
            {
                lime.ValidateRateDissolvesAt(errorHandler, errorKeys, this);
                // Every lime record gets the dissolve-rate check; only those flagged
                // ForPreviousYear also get the previous-years check.
                if (lime.ForPreviousYear)
                    lime.ValidatePreviousYearsAppliedWhenNotDissolved(errorHandler, errorKeys, this);
            }
        }
        /// <summary>
        /// Validates the blocks area
        /// </summary>
        [ValidationRequired]
        public virtual void ValidateArea(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Strictly below 0.1 fails: 0.1 ha passes, 0.09 ha and any negative area fail.
            if (this.Area_ha<0.1)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.Area", string.Format("Block with ID [{0}] must have an area equal to or greater than 0.1ha",ID));
            }
        }
        /// <summary>
        /// Validates the blocks distance from coast
        /// </summary>
        [ValidationRequired]
        public virtual void ValidateDistanceFromCoast(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Checks the value rather than the Specified flag; the int field defaults to 0, so a
            // block that never set a distance fails here, while 1 km passes.
            if (this.DistanceFromCoast_km < 1)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockType.DistanceFromCoast_km", "Block distance from coast must be at least 1 km");
            }
        }
        
        /// <summary>
        /// Validates the enterprises on this block are allowed and if they are required. Animals implies a requirement for animals
        /// </summary>
        public virtual void ValidateEnterprises(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        { 
            // Base blocks accept any enterprises; PastoralBlockType overrides this to validate its
            // animals.
            return;
        }
        #endregion
    }


    public partial class PastoralBlockType : BlockType, IIrrigationConcentration
    {
        
        #region Overridden methods

        /// <summary>
        /// <see cref="BlockType.TypeOfBlock" />
        /// </summary>
        [XmlIgnore]
        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.Pastoral; }
        }


        public override bool IsAnimalGrazing(OverseerAnalysisTypeScenario scenario)
        {
            // True whatever the scenario holds.
            return true; //animal may be removed if appropriate
        }
        public override bool IsAnimalGrazingSupported()
        {
            return true; //animal may be removed if appropriate
        }

        public override bool IsAnimalsOnBlockRequired()
        {
            // Makes IsFarmAnimalRequired true for every pastoral block, since the base method
            // forwards to this one.
            return true;
        }

        public override bool IsWetlandCatchmentAllowed()
        {
            // Example: 10 ha with PropDrained 100 gives 0 ha, so no catchment; PropDrained 40
            // gives 6 ha, so one is allowed.
            return GetWetlandBlockArea() > 0;
        }

        public override void RemoveAnimalsOnBlock()
        {
            // Clears the serialized list in place, so a list previously obtained from
            // GetAnimalsOnBlock also becomes empty.
            this.ListOfAnimalTypes.Clear();
        }

        public override PastureTypeEnum GetPastureType()
        {
            // Pasture is created on first access, so a block without one reports the category of a
            // new PastureType.
            return this.Pasture.PastureCategory;
        }

        public override List<AnimalOnBlockType> GetAnimalsOnBlock()
        {
            // Returns the serialized list itself, so changes by callers are written out with the
            // block.
            return this.ListOfAnimalTypes;
        }

        public override List<AnimalsOnBlockMonthType> GetAnimalGrazingOnBlock()
        {
            return ListOfMonthsAnimalsGraze;
        }

        /// <summary>
        /// <see cref="BlockType.GetWetlandBlockArea"/>
        /// </summary> 
        public override double GetWetlandBlockArea() //METHOD TO CHECK FOR PROPORTIONAL AREA IF ANY
        {
            // PropDrained is a percentage: 20 ha with 25 drained gives 20 * (1 - 0.25) = 15 ha.
            // Zero or negative values fall back to the full area.
            if (SoilDrainage.PropDrained > 0)
                return Area_ha*(1 - SoilDrainage.PropDrained/100.0);
            return base.GetWetlandBlockArea();
        }

        public override bool IsEffluentApplicationAllowed()
        {
            return true;
        }
        #endregion

        #region Validation
        [ValidationRequired]
        public void ValidatePastureEaten(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // The percentage range rules live on the scenario, which is given this block to check.
            scenario.ValidateGrazingOnBlockPercentageRange(this, errorHandler, errorKeys);
        }

        [ValidationRequired]
        public void ValidateFodderCropRotation(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (PastureBlockType == PastureBlockTypeEnum.Foddercropfallowarearotatesthroughthisblock)
            {
                // Only the Where filter affects emptiness, as Select keeps the count; the error is
                // raised when the farm has no block of type Fodder at all.
                bool noBlocks = scenario.Resources.ListOfBlocks.Where(record => record.TypeOfBlock == BlockTypeEnum.Fodder).Select(record => record as FodderCropBlockType).IsEmpty();
                if (noBlocks)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastoralBlockType.FodderCropRotation", String.Format("If Fodder crops are rotating through block {0} [{1}] then at least one must be defined on the farm",Name,ID));
                }
            }
        }

        [ValidationRequired]
        public override void ValidateEnterprises(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            BlockValidationHelper.ValidateEnterprises(GetAnimalsOnBlock(), this, scenario, errorHandler, errorKeys);
        }

        [ValidationRequired]
        public void ValidateDCDRotationMonths(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // NitrateInhibitor is created on first access, so a block without one has no rotations
            // and nothing is reported; each rotation is validated with false as its flag argument.
            foreach (DCDApplicationRotationType rotation in this.NitrateInhibitor.ListOfApplications)
            {
                rotation.ValidateApplication(errorHandler, errorKeys, false);
            }
        }

        [ValidationRequired]
        protected void ValidateFilterStrip(SoilDrainageType drainage, GrassFilterStripType grassFilterStrip, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // The two checks below are independent, so a filter strip with both a drainage method
            // and a drained percentage adds both errors.
            bool filterStrip = this.GrassFilterStrip.HasValues();
            
            // Any method other than None conflicts with a filter strip.
            if (drainage.DrainageMethod != DrainageMethodEnum.None)
            {
                if (filterStrip)
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastoralBlockType.DrainageMethod", string.Format("You cannot have grass filter strips if any other sort of drainage is specified"));
            }
            if (filterStrip && drainage.PropDrained > 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastoralBlockType.PropDrained", string.Format("You cannot specify a percentage of paddock drained if a grass filter strip is specified"));
            }
        }

        [ValidationRequired]
        public void ValidatePastoralBlock(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Topography is judged by its Specified flag, which its setter or the XML reader turns
            // on; distance is judged by value, so a zero distance also fails
            // ValidateDistanceFromCoast and yields two errors.
            if (!TopographySpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastoralBlockType.Topography", "Topography is required");
            }
            if (DistanceFromCoast_km == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastoralBlockType.DistanceFromCoast_kmSpecified", "Distance from coast is required");
            }
        }
        #region IIrrigationConcntration Members

        [ValidationRequired]
        public void ValidateIrrigation(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Totals are checked by BlockValidationHelper, which receives the scenario and this
            // block.
            BlockValidationHelper.ValidateTotalIrrigationAmountApplied(scenario,this, errorHandler, errorKeys);
        }
        #endregion

        [ValidationRequired]
        public void ValidateAreaReceivingEffluent(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (BlockEffluentApplication.IsLiquidEffluentApplied())
            {
                // Checked only when liquid effluent is applied; bounds are inclusive, so 0 and 100
                // pass while -1 or 101 fail.
                if (BlockEffluentApplication.AreaEffluent<0 || BlockEffluentApplication.AreaEffluent>100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.AreaEffluent", "The percentage area receiving effluent must be between 1 and 100%");
                }
            }
        }
        #endregion

    }
}
