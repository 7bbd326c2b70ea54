namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserCropApplicationRuleType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserApplicationRuleType))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class NutrientApplicationManagementRuleType : BlockManagementRuleType
	{
		
		private int resourceIDField;
		
		private bool resourceIDFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int ResourceID
		{
			get
			{
				return this.resourceIDField;
			}
			set
			{
				this.resourceIDField = value;
				this.resourceIDFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ResourceIDSpecified
		{
			get
			{
				return this.resourceIDFieldSpecified;
			}
			set
			{
				this.resourceIDFieldSpecified = value;
			}
		}
	}
}
