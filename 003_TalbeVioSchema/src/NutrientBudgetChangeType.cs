namespace TalbeVio.Schema {
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    
    /// <remarks/>
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="overseer.org.nz")]
    public partial class NutrientBudgetChangeType : object {
        
        private NutrientBudgetLineType cropframeWorkField;
        
        private NutrientBudgetPlantMaterialType plantMaterialField;
        
        private NutrientBudgetLineType mineralResidualsField;
        
        private NutrientBudgetOrganicType organicField;
        
        private NutrientBudgetInOrganicType inOrganicField;
        
        private NutrientBudgetLineType inOrganicSoilPoolField;
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType CropFrameWork {
            get {
                if ((this.cropframeWorkField == null)) {
                    this.cropframeWorkField = new NutrientBudgetLineType();
                }
                return this.cropframeWorkField;
            }
            set {
                this.cropframeWorkField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetInOrganicType InOrganic {
            get {
                if ((this.inOrganicField == null)) {
                    this.inOrganicField = new NutrientBudgetInOrganicType();
                }
                return this.inOrganicField;
            }
            set {
                this.inOrganicField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetOrganicType Organic {
            get {
                if ((this.organicField == null)) {
                    this.organicField = new NutrientBudgetOrganicType();
                }
                return this.organicField;
            }
            set {
                this.organicField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType MineralResiduals {
            get {
                if ((this.mineralResidualsField == null)) {
                    this.mineralResidualsField = new NutrientBudgetLineType();
                }
                return this.mineralResidualsField;
            }
            set {
                this.mineralResidualsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetPlantMaterialType PlantMaterial {
            get {
                if ((this.plantMaterialField == null)) {
                    this.plantMaterialField = new NutrientBudgetPlantMaterialType();
                }
                return this.plantMaterialField;
            }
            set {
                this.plantMaterialField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType InOrganicSoilPool {
            get {
                if ((this.inOrganicSoilPoolField == null)) {
                    this.inOrganicSoilPoolField = new NutrientBudgetLineType();
                }
                return this.inOrganicSoilPoolField;
            }
            set {
                this.inOrganicSoilPoolField = value;
            }
        }

        public System.Collections.Generic.IEnumerable<NutrientBudgetLineType> GetInputs()
        {
            return new System.Collections.Generic.List<NutrientBudgetLineType> {
                GetNegated(InOrganic.SlowRelease),GetNegated(Organic.Mineralisation)
            };
        }

        public System.Collections.Generic.List<NutrientBudgetLineType> GetOutputs()
        {
            return new System.Collections.Generic.List<NutrientBudgetLineType>{
                CropFrameWork, 
                Organic.Immobilisation,  InOrganicSoilPool, InOrganic.Adsorption , InOrganic.LimeDissolution, MineralResiduals
                , PlantMaterial.Standing , PlantMaterial.RootStoverResiduals  , Organic.PondAccumulation
            };
        }

        private NutrientBudgetLineType GetNegated(NutrientBudgetLineType line)
        {
            var item = new NutrientBudgetLineType();
            item.Copy(line);
            item.ListOfNutrients.ForEach(p=>p.Value *= -1);
            return item;
        }
    }
}
