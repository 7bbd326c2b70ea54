namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class GHGSourceEmissionReportType : ScenarioReportType {
		
		private double dairyField;
		
		private double dairyReplacementsField;
		
		private double sheepField;
		
		private double beefField;
		
		private double deerField;
		
		private double dairyGoatsField;
		
		private double otherAnimalsField;
		
		private double fruitCropField;
		
		private double vegetableArableField;
		
		private double exportedSupplementField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Dairy {
			get {
				return this.dairyField;
			}
			set {
				this.dairyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DairyReplacements {
			get {
				return this.dairyReplacementsField;
			}
			set {
				this.dairyReplacementsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Sheep {
			get {
				return this.sheepField;
			}
			set {
				this.sheepField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Beef {
			get {
				return this.beefField;
			}
			set {
				this.beefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Deer {
			get {
				return this.deerField;
			}
			set {
				this.deerField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DairyGoats {
			get {
				return this.dairyGoatsField;
			}
			set {
				this.dairyGoatsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double OtherAnimals {
			get {
				return this.otherAnimalsField;
			}
			set {
				this.otherAnimalsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double FruitCrop {
			get {
				return this.fruitCropField;
			}
			set {
				this.fruitCropField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Vegetable {
			get {
				return this.vegetableArableField;
			}
			set {
				this.vegetableArableField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double ExportedSupplement {
			get {
				return this.exportedSupplementField;
			}
			set {
				this.exportedSupplementField = value;
			}
		}
	}
}
