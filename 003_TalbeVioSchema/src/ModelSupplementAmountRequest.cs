namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelSupplementAmountRequest : TalbeVioModelRequestItem {
        
        private TalbeVioModelResultDbl resultField;

        private ModelSupplementAmountParameters parametersField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ModelSupplementAmountParameters Parameters {
            get {
                if ((this.parametersField == null)) {
                    this.parametersField = new ModelSupplementAmountParameters();
                }
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TalbeVioModelResultDbl Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new TalbeVioModelResultDbl();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
