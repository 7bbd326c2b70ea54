namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class BlockNutrientBudgetReportType : BlockReportType {
        
        private NutrientBudgetReportType reportField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetReportType Report {
            get {
                if ((this.reportField == null)) {
                    this.reportField = new NutrientBudgetReportType();
                }
                return this.reportField;
            }
            set {
                this.reportField = value;
            }
        }
    }
}
