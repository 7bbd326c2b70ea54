namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportTargetNItemType {
        
        private int phosphorusField;
        
        private int potassiumField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Phosphorus {
            get {
                return this.phosphorusField;
            }
            set {
                this.phosphorusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Potassium {
            get {
                return this.potassiumField;
            }
            set {
                this.potassiumField = value;
            }
        }
    }
}
