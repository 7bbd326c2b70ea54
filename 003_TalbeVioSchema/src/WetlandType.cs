namespace TalbeVio.Schema
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using TalbeVio.Schema.Logic.Resources;
    using System.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class WetlandType : OverseerObjectIDType
    {
        private double offFarmCatchmentAreaField;
        private bool offFarmCatchmentAreaFieldSpecified;
        private System.Collections.Generic.List<PercentCatchmentAreaByBlockTypeItem> listOfBlocksField;
        private double effectiveAreaField;
        private bool effectiveAreaFieldSpecified;
        private WetlandConditionTypeEnum conditionField;
        private bool conditionFieldSpecified;
        private WetlandTypeEnum typeField;
        private bool typeFieldSpecified;
        private int catchmentAreaField;
        private bool catchmentAreaFieldSpecified;
        private WetlandConvergenceEnum catchmentConvergenceField;
        private bool catchmentConvergenceFieldSpecified;
        private WetlandAquitardEnum catchmentAquitardDepthField;
        private bool catchmentAquitardDepthFieldSpecified;
        private WetlandOffFarmTypeEnum wetlandOffFarmTypeField;
        private bool wetlandOffFarmTypeFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<PercentCatchmentAreaByBlockTypeItem> ListOfBlocks
        {
            get
            {
                if (this.listOfBlocksField == null)
                {
                    this.listOfBlocksField = new List<PercentCatchmentAreaByBlockTypeItem>();
                }
                return this.listOfBlocksField;
            }
            set
            {
                this.listOfBlocksField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EffectiveArea
        {
            get
            {
                return this.effectiveAreaField;
            }
            set
            {
                this.effectiveAreaField = value;
                this.effectiveAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffectiveAreaSpecified
        {
            get
            {
                return this.effectiveAreaFieldSpecified;
            }
            set
            {
                this.effectiveAreaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WetlandConditionTypeEnum Condition
        {
            get
            {
                return this.conditionField;
            }
            set
            {
                this.conditionField = value;
                this.conditionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConditionSpecified
        {
            get
            {
                return this.conditionFieldSpecified;
            }
            set
            {
                this.conditionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WetlandTypeEnum Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
                this.typeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CatchmentArea
        {
            get
            {
                return this.catchmentAreaField;
            }
            set
            {
                this.catchmentAreaField = value;
                this.catchmentAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CatchmentAreaSpecified
        {
            get
            {
                return this.catchmentAreaFieldSpecified;
            }
            set
            {
                this.catchmentAreaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WetlandConvergenceEnum CatchmentConvergence
        {
            get
            {
                return this.catchmentConvergenceField;
            }
            set
            {
                this.catchmentConvergenceField = value;
                this.catchmentConvergenceFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CatchmentConvergenceSpecified
        {
            get
            {
                return this.catchmentConvergenceFieldSpecified;
            }
            set
            {
                this.catchmentConvergenceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WetlandAquitardEnum CatchmentAquitardDepth
        {
            get
            {
                return this.catchmentAquitardDepthField;
            }
            set
            {
                this.catchmentAquitardDepthField = value;
                this.catchmentAquitardDepthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CatchmentAquitardDepthSpecified
        {
            get
            {
                return this.catchmentAquitardDepthFieldSpecified;
            }
            set
            {
                this.catchmentAquitardDepthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WetlandOffFarmTypeEnum WetlandOffFarmType
        {
            get
            {
                return this.wetlandOffFarmTypeField;
            }
            set
            {
                this.wetlandOffFarmTypeField = value;
                this.wetlandOffFarmTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WetlandOffFarmTypeSpecified
        {
            get
            {
                return this.wetlandOffFarmTypeFieldSpecified;
            }
            set
            {
                this.wetlandOffFarmTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double OffFarmCatchmentArea
        {
            get
            {
                return this.offFarmCatchmentAreaField;
            }
            set
            {
                this.offFarmCatchmentAreaField = value;
                this.offFarmCatchmentAreaFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffFarmCatchmentAreaSpecified
        {
            get
            {
                return this.offFarmCatchmentAreaFieldSpecified;
            }
            set
            {
                this.offFarmCatchmentAreaFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public void ValidateDetails(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if(!ConditionSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].Condition", ID), string.Format("Wetland condition is required for all wetland definitions"));
            }

            if (!CatchmentConvergenceSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].Convergence", ID), string.Format("Wetland convergence is required for all wetland definitions"));
            }

            if (EffectiveArea <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].EffectiveArea", ID), string.Format("Effective area is required for all wetland definitions"));
            }

            if(CatchmentArea <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].CatchmentArea", ID), string.Format("Catchment area is required for all wetland definitions"));
            }

            if(CatchmentArea < EffectiveArea)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].CatchmentAreaGreaterThanEffective", ID), string.Format("Catchment area must be greater or equal to effective wetland area"));
            }
        }

        [ValidationRequired]
        public void ValidateTotalAllocatedArea(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (ListOfBlocks.Sum(p=>p.Value) > 100)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType[{0}].AllocatedPercentageMaximum", ID), string.Format("The total percentage of the wetland catchment area that is in each block or is off-farm must add up to less than 100 for wetland block contributions"));
            }
        }

        [ValidationRequired]
        public void ValidateBlocksAllowedToBeAllocatedTo(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            foreach (BlockType block in scenario.Resources.ListOfBlocks)
            {
                if (!block.IsWetlandCatchmentAllowed())
                {
                    //if wetland allocation is specified
                    var wetlandAllocation = ListOfBlocks.FirstOrDefault(p => p.BlockID == block.ID);
                    if (wetlandAllocation != null)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                        string.Format("WetlandType.{0}.BlockAllocationNotAllowed",ID),
                                                        string.Format("Wetland allocation to block {0} is not allowed",
                                                                      block.Name));
                    }
                }
            }

        }

        [ValidationRequired]
        public void ValidateBlockAllocatedArea(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int blockCount = scenario.Resources.ListOfBlocks.Count();
            int validationErrorBlockId = 0;
            double totalAllocatedArea = WetlandValidationHelper.GetTotalAllocatedArea(this, scenario);

            for (int i = 0; i < blockCount; i++)
            {
                BlockType block = scenario.Resources.ListOfBlocks[i];
                if (block.IsWetlandCatchmentAllowed())
                {
                    var blockAllocatedArea = ListOfBlocks.FirstOrDefault(p => p.BlockID == block.ID);

                    if (blockAllocatedArea != null)
                    {
                        double featureArea = ((double)CatchmentArea * (double)blockAllocatedArea.Value / (double)100);

                        if (featureArea > block.GetWetlandBlockArea())
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                            string.Format("WetlandType[{0}].BlockAllocatedArea[{1}]", ID,
                                                                          validationErrorBlockId),
                                                            string.Format(
                                                                "The percentage of catchment area is greater than the allowed block area for Block {0}",
                                                                block.Name));
                        }
                    }
                    validationErrorBlockId++;
                }
            }
            if (totalAllocatedArea > CatchmentArea)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                string.Format("WetlandType[{0}].AllocatedAreaExceeded", ID),
                                                string.Format("The allocated area from blocks to wetland is more than the wetland catchment area specified"));
            }
            else if (totalAllocatedArea >= CatchmentArea && WetlandOffFarmType != WetlandOffFarmTypeEnum.Undefined)
            {
                //means blocks catchment area totals to full catchment area clearly there should be no more additional catchment specified                
                if(totalAllocatedArea == CatchmentArea  && WetlandOffFarmType != WetlandOffFarmTypeEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                 string.Format("WetlandType[{0}].AllocatedArea", ID),
                                                 string.Format("An outside farm source was specified but the total catchment area is already allocated to blocks for Wetland"));
                }
                else
                {                
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                 string.Format("WetlandType[{0}].AllocatedArea", ID),
                                                 string.Format("An outside farm source was selected but the total catchment area allocated to blocks equals or exceeds the Catchment area of {0}", CatchmentArea));
                }
            }
            else if (totalAllocatedArea < CatchmentArea)
            {
                if(NotEnoughCatchmentAreaAllocated(scenario))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                 string.Format("WetlandType[{0}].FlowWithinFarm", ID),
                                                 string.Format("At least 10% of the flow must come from within the farm.  Hence the catchment area defined over blocks must total at least 10%"));
                }
                else if (WetlandOffFarmType == WetlandOffFarmTypeEnum.Undefined && totalAllocatedArea > 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                    string.Format("WetlandType[{0}].OffFarmSourceRequired", ID),
                                                    string.Format(
                                                        "An off farm catchment type is required as the total allocated area does not equal the Wetland catchment area"));
                }
            }
        }

        private bool NotEnoughCatchmentAreaAllocated(OverseerAnalysisTypeScenario scenario)
        {
            //is there another natural wetland in the system
            bool naturalWetlands = scenario.Resources.ListOfNaturalWetlands.Any(p => p.ListOfBlocks.Any(b => b.Value > 0));

            //do the blocks total at least 10%
            var totalAreaFromBlocks = ListOfBlocks.Sum(p => p.Value);

            if(naturalWetlands)
            {                
               return totalAreaFromBlocks < 10 || (totalAreaFromBlocks == 0 && WetlandOffFarmType == WetlandOffFarmTypeEnum.Undefined);
            }
            
            //no natural wet lands in layout

            if (ListOfBlocks.Any())
            {
                return totalAreaFromBlocks < 10;
            }
            return WetlandOffFarmType != WetlandOffFarmTypeEnum.Undefined;
        }
    }
}
