namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class PastureProductionType {
		
		private double pastureIntakeField;
		
		private double pastureUtilisationField;
		
		private double pastureGrowthField;
		
		private double supplementsRemovedField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SupplementsRemoved {
			get {
				return this.supplementsRemovedField;
			}
			set {
				this.supplementsRemovedField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double PastureGrowth {
			get {
				return this.pastureGrowthField;
			}
			set {
				this.pastureGrowthField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double PastureUtilisation {
			get {
				return this.pastureUtilisationField;
			}
			set {
				this.pastureUtilisationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double PastureIntake {
			get {
				return this.pastureIntakeField;
			}
			set {
				this.pastureIntakeField = value;
			}
		}
	}
}
