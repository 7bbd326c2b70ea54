namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class OverseerAnalysisType {
        
        private List<OverseerAnalysisTypeScenario> listOfScenariosField;
        
        private OverseerAnalysisTypeReportingOptions reportingOptionsField;
        
        private AdvisorType advisorField;
        
        private CustomerType customerField;
        
        private string versionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Scenario", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<OverseerAnalysisTypeScenario> ListOfScenarios {
            get {
                if ((this.listOfScenariosField == null)) {
                    this.listOfScenariosField = new List<OverseerAnalysisTypeScenario>();
                }
                return this.listOfScenariosField;
            }
            set {
                this.listOfScenariosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeReportingOptions ReportingOptions {
            get {
                if ((this.reportingOptionsField == null)) {
                    this.reportingOptionsField = new OverseerAnalysisTypeReportingOptions();
                }
                return this.reportingOptionsField;
            }
            set {
                this.reportingOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdvisorType Advisor {
            get {
                if ((this.advisorField == null)) {
                    this.advisorField = new AdvisorType();
                }
                return this.advisorField;
            }
            set {
                this.advisorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomerType Customer {
            get {
                if ((this.customerField == null)) {
                    this.customerField = new CustomerType();
                }
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}
