namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportComparisonType {
        
        private NutrientBudgetLineType effluentField;
        
        private NutrientBudgetLineType maintenanceField;
        
        private NutrientBudgetLineType averageBlockField;
        
        private NutrientBudgetLineType effluentCostValueField;
        
        private NutrientBudgetLineType effluentExcessCostValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType EffluentRate {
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType MaintenanceRate {
            get {
                if ((this.maintenanceField == null)) {
                    this.maintenanceField = new NutrientBudgetLineType();
                }
                return this.maintenanceField;
            }
            set {
                this.maintenanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType NonEffluentBlockAvg {
            get {
                if ((this.averageBlockField == null)) {
                    this.averageBlockField = new NutrientBudgetLineType();
                }
                return this.averageBlockField;
            }
            set {
                this.averageBlockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType EffluentCost {
            get {
                if ((this.effluentCostValueField == null)) {
                    this.effluentCostValueField = new NutrientBudgetLineType();
                }
                return this.effluentCostValueField;
            }
            set {
                this.effluentCostValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType EffluentExcessCost {
            get {
                if ((this.effluentExcessCostValueField == null)) {
                    this.effluentExcessCostValueField = new NutrientBudgetLineType();
                }
                return this.effluentExcessCostValueField;
            }
            set {
                this.effluentExcessCostValueField = value;
            }
        }
    }
}
