namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class NutrientBudgetFertiliserType : NutrientBudgetMultiplePool {
        
        private NutrientBudgetLineType fertiliserField;
        
        private NutrientBudgetLineType limeField;
        
        private NutrientBudgetLineType DCDField;
        
        private NutrientBudgetLineType otherField;

        private NutrientBudgetLineType sprayField;
        
        private NutrientBudgetLineType effluentImportedField;
        
        private NutrientBudgetLineType solidImportedField;
        
        private NutrientBudgetLineType effluentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Nutrients {
            get {
                if ((this.fertiliserField == null)) {
                    this.fertiliserField = new NutrientBudgetLineType();
                }
                return this.fertiliserField;
            }
            set {
                this.fertiliserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Lime {
            get {
                if ((this.limeField == null)) {
                    this.limeField = new NutrientBudgetLineType();
                }
                return this.limeField;
            }
            set {
                this.limeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType DCD {
            get {
                if ((this.DCDField == null)) {
                    this.DCDField = new NutrientBudgetLineType();
                }
                return this.DCDField;
            }
            set {
                this.DCDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Other {
            get {
                if ((this.otherField == null)) {
                    this.otherField = new NutrientBudgetLineType();
                }
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Spray {
            get {
                if ((this.sprayField == null)) {
                    this.sprayField = new NutrientBudgetLineType();
                }
                return this.sprayField;
            }
            set {
                this.sprayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Effluent {
            get {
                if ((this.effluentField == null)) {
                    this.effluentField = new NutrientBudgetLineType();
                }
                return this.effluentField;
            }
            set {
                this.effluentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType LiquidImported {
            get {
                if ((this.effluentImportedField == null)) {
                    this.effluentImportedField = new NutrientBudgetLineType();
                }
                return this.effluentImportedField;
            }
            set {
                this.effluentImportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType SolidImported {
            get {
                if ((this.solidImportedField == null)) {
                    this.solidImportedField = new NutrientBudgetLineType();
                }
                return this.solidImportedField;
            }
            set {
                this.solidImportedField = value;
            }
        }
    }
}
