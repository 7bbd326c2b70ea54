namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportTargetKItemType {
        
        private int phosphorusField;
        
        private int nitrogenField;
        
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
        public int Nitrogen {
            get {
                return this.nitrogenField;
            }
            set {
                this.nitrogenField = value;
            }
        }
    }
}
