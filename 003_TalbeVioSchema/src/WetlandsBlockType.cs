namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Linq;
    using TalbeVio.Schema.Logic.Resources;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [IgnoreOnValidation("Climate")]
    [IgnoreOnValidation("Soil")]
    [IgnoreOnValidation("BlockEffluentApplication")]
    public class WetlandsBlockType : BlockType {
        
        private WetlandType wetlandField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WetlandType Wetland {
            get {
                if ((this.wetlandField == null)) {
                    this.wetlandField = new WetlandType();
                }

                return this.wetlandField;
            }
            set {
                this.wetlandField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override BlockTypeEnum TypeOfBlock {
            get {
                return BlockTypeEnum.Wetland;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override bool IsSourceOfRiparianRunOff {
            get {
                return false;
            }
        }

        public override void ValidateDistanceFromCoast(IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
        {

        }

        [ValidationRequired()]
        public void ValidateWetland(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Wetland.EffectiveArea > Area_ha)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("WetlandType.EffectiveAreaLessThanBlockArea"), 
                    string.Format("The effective wetland area of wetland block [{0}] must be less than the block effective area of {1} ha", 
                    ID, Area_ha));
            }

            double totalAllocatedArea = WetlandValidationHelper.GetTotalAllocatedArea(Wetland, scenario);

            if (totalAllocatedArea < Wetland.CatchmentArea)
            {
                if (NotEnoughCatchmentAreaAllocated(Wetland))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WetlandType.FlowWithinFarm",
                        string.Format("At least 10% of the flow must come from within the farm.  Hence the catchment area defined over blocks must total at least 10%"));
                }
                else
                {
                    if (Wetland.WetlandOffFarmType == WetlandOffFarmTypeEnum.Undefined && totalAllocatedArea > 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WetlandType.OffFarmSourceRequired",
                            string.Format("An off farm catchment type is required as the total allocated area does not equal the Wetland catchment area"));
                    }
                }
            }
        }

        private bool NotEnoughCatchmentAreaAllocated(WetlandType wetland)
        {

            var totalAreaAllocated = wetland.ListOfBlocks.Sum(p => p.Value);

            if (wetland.ListOfBlocks.Any())
            {
                return totalAreaAllocated < 10;
            }

            return wetland.WetlandOffFarmType != WetlandOffFarmTypeEnum.Undefined;
        }
    }
}
