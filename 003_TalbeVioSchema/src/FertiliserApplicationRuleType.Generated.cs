namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserCropApplicationRuleType))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class FertiliserApplicationRuleType : NutrientApplicationManagementRuleType
	{
		
		private System.Collections.Generic.List<FertiliserApplicationMonthType> listOfFertAppMonthsField;
		
		private string hasPWithin3WeeksField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("FertAppMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public System.Collections.Generic.List<FertiliserApplicationMonthType> ListOfFertAppMonths {
			get {
				if (this.listOfFertAppMonthsField == null) {
					this.listOfFertAppMonthsField = new System.Collections.Generic.List<FertiliserApplicationMonthType>();
				}
				return this.listOfFertAppMonthsField;
			}
			set {
				this.listOfFertAppMonthsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string HasPWithin3Weeks {
			get {
				return this.hasPWithin3WeeksField;
			}
			set {
				this.hasPWithin3WeeksField = value;
			}
		}
	}
}
