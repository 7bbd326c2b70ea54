#pragma warning disable 1591

namespace TalbeVio.Schema {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class OverseerAnalysisTypeScenario : OverseerObjectIDType {
        
        private OverseerAnalysisTypeScenarioResources resourcesField;
        
        private OverseerAnalysisTypeScenarioManagement managementField;
        
        private System.Collections.Generic.List<ScenarioReportType> listOfScenarioReportsField;

        private string assessmentPeriodField;
        
        private RegionEnum regionField;
        
        private NearestTownEnum nearestTownField;
        
        private double totalFarmAreaField;
        
        private bool totalFarmAreaFieldSpecified;
        
        public OverseerAnalysisTypeScenario() {
            this.regionField = RegionEnum.Undefined;
            this.nearestTownField = NearestTownEnum.Undefined;
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResources Resources {
            get {
                if ((this.resourcesField == null)) {
                    this.resourcesField = new OverseerAnalysisTypeScenarioResources();
                }

                return this.resourcesField;
            }
            set {
                this.resourcesField = value;
            }
        }
        
        [ValidationRequired]
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioManagement Management {
            get {
                if ((this.managementField == null)) {
                    this.managementField = new OverseerAnalysisTypeScenarioManagement();
                }

                return this.managementField;
            }
            set {
                this.managementField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlArrayAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ScenarioReport", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ScenarioReportType> ListOfScenarioReports {
            get {
                if ((this.listOfScenarioReportsField == null)) {
                    this.listOfScenarioReportsField = new System.Collections.Generic.List<ScenarioReportType>();
                }

                return this.listOfScenarioReportsField;
            }
            set {
                this.listOfScenarioReportsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="gYear")]
        public string AssessmentPeriod {
            get {
                return this.assessmentPeriodField;
            }
            set {
                this.assessmentPeriodField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public RegionEnum Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public NearestTownEnum NearestTown {
            get {
                return this.nearestTownField;
            }
            set {
                this.nearestTownField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalFarmArea {
            get {
                return this.totalFarmAreaField;
            }
            set {
                this.totalFarmAreaField = value;
                this.totalFarmAreaFieldSpecified = true;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalFarmAreaSpecified {
            get {
                return this.totalFarmAreaFieldSpecified;
            }
            set {
                this.totalFarmAreaFieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
