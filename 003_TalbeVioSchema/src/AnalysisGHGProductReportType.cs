namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class AnalysisGHGProductReportType : ScenarioReportType {
		
		private GHGProductEmissionReportType c02Field;
		
		private GHGProductEmissionReportType energyField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public GHGProductEmissionReportType C02 {
			get {
				if ((this.c02Field == null)) {
					this.c02Field = new GHGProductEmissionReportType();
				}
				return this.c02Field;
			}
			set {
				this.c02Field = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public GHGProductEmissionReportType Energy {
			get {
				if ((this.energyField == null)) {
					this.energyField = new GHGProductEmissionReportType();
				}
				return this.energyField;
			}
			set {
				this.energyField = value;
			}
		}
	}
}
