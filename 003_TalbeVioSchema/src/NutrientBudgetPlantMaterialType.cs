namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class NutrientBudgetPlantMaterialType : NutrientBudgetMultiplePool {
        
        private NutrientBudgetLineType plantMaterialField;
        
        private NutrientBudgetLineType rootStoverResidualsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType RootStoverResiduals {
            get {
                if ((this.rootStoverResidualsField == null)) {
                    this.rootStoverResidualsField = new NutrientBudgetLineType();
                }
                return this.rootStoverResidualsField;
            }
            set {
                this.rootStoverResidualsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Standing {
            get {
                if ((this.plantMaterialField == null)) {
                    this.plantMaterialField = new NutrientBudgetLineType();
                }
                return this.plantMaterialField;
            }
            set {
                this.plantMaterialField = value;
            }
        }
    }
}
