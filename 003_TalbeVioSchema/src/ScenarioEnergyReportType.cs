namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"System.Xml", @"2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ScenarioEnergyReportType : ScenarioReportType {
        
        private EmissionsReportType emissions;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EmissionsReportType Emissions {
            get {
                if ((this.emissions == null)) {
                    this.emissions = new EmissionsReportType();
                }
                return this.emissions;
            }
            set {
                this.emissions = value;
            }
        }
    }
}
