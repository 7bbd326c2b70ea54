namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisFootprintUnitsReportType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisGHGSourceReportType))]
	public class GHGSourceReportType : ScenarioReportType {
		
		private GHGSourceEmissionReportType c02Field;
		
		private GHGSourceEmissionReportType energyField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public GHGSourceEmissionReportType C02 {
			get {
				if ((this.c02Field == null)) {
					this.c02Field = new GHGSourceEmissionReportType();
				}
				return this.c02Field;
			}
			set {
				this.c02Field = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public GHGSourceEmissionReportType Energy {
			get {
				if ((this.energyField == null)) {
					this.energyField = new GHGSourceEmissionReportType();
				}
				return this.energyField;
			}
			set {
				this.energyField = value;
			}
		}
	}
}
