namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"System.Xml", @"2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class StockUnitReportType : ScenarioReportType {
        
        private System.Collections.Generic.List<EnterpriseValueReportType> _stockUnitsField;
        
        private string _enterpriseFilterField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("StockUnitItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<EnterpriseValueReportType> StockUnits {
            get {
                if ((this._stockUnitsField == null)) {
                    this._stockUnitsField = new System.Collections.Generic.List<EnterpriseValueReportType>();
                }
                return this._stockUnitsField;
            }
            set {
                this._stockUnitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filter {
            get {
                return this._enterpriseFilterField;
            }
            set {
                this._enterpriseFilterField = value;
            }
        }
    }
}
