namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class GHGProductEmissionReportType {
		
		private double dairyProductField;
		
		private double dairyAnimalRaiseField;
		
		private double dairyMeatBreedField;
		
		private double sheepProductField;
		
		private double sheepAnimalRaiseField;
		
		private double sheepMeatBreedField;
		
		private double sheepMeatTradeField;
		
		private double beefProductField;
		
		private double beefAnimalRaiseField;
		
		private double beefMeatBreedField;
		
		private double beefMeatTradeField;
		
		private double deerProductField;
		
		private double deerAnimalRaiseField;
		
		private double deerMeatBreedField;
		
		private double deerMeatTradeField;
		
		private double goatsProductField;
		
		private double goatsAnimalRaiseField;
		
		private double goatsMeatBreedField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DairyProduct {
			get {
				return this.dairyProductField;
			}
			set {
				this.dairyProductField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DairyAnimalRaise {
			get {
				return this.dairyAnimalRaiseField;
			}
			set {
				this.dairyAnimalRaiseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DairyMeatBreed {
			get {
				return this.dairyMeatBreedField;
			}
			set {
				this.dairyMeatBreedField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SheepProduct {
			get {
				return this.sheepProductField;
			}
			set {
				this.sheepProductField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SheepAnimalRaise {
			get {
				return this.sheepAnimalRaiseField;
			}
			set {
				this.sheepAnimalRaiseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SheepMeatBreed {
			get {
				return this.sheepMeatBreedField;
			}
			set {
				this.sheepMeatBreedField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SheepMeatTrade {
			get {
				return this.sheepMeatTradeField;
			}
			set {
				this.sheepMeatTradeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double BeefProduct {
			get {
				return this.beefProductField;
			}
			set {
				this.beefProductField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double BeefAnimalRaise {
			get {
				return this.beefAnimalRaiseField;
			}
			set {
				this.beefAnimalRaiseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double BeefMeatBreed {
			get {
				return this.beefMeatBreedField;
			}
			set {
				this.beefMeatBreedField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double BeefMeatTrade {
			get {
				return this.beefMeatTradeField;
			}
			set {
				this.beefMeatTradeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DeerProduct {
			get {
				return this.deerProductField;
			}
			set {
				this.deerProductField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DeerAnimalRaise {
			get {
				return this.deerAnimalRaiseField;
			}
			set {
				this.deerAnimalRaiseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DeerMeatBreed {
			get {
				return this.deerMeatBreedField;
			}
			set {
				this.deerMeatBreedField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double DeerMeatTrade {
			get {
				return this.deerMeatTradeField;
			}
			set {
				this.deerMeatTradeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double GoatsProduct {
			get {
				return this.goatsProductField;
			}
			set {
				this.goatsProductField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double GoatsAnimalRaise {
			get {
				return this.goatsAnimalRaiseField;
			}
			set {
				this.goatsAnimalRaiseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double GoatsMeatBreed {
			get {
				return this.goatsMeatBreedField;
			}
			set {
				this.goatsMeatBreedField = value;
			}
		}
	}
}
