namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class InShedFeedingMonthType : MonthAllocationType
	{
		
		private double percentOfAnimalsField;
		
		private bool percentOfAnimalsFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double PercentOfAnimals
		{
			get
			{
				return this.percentOfAnimalsField;
			}
			set
			{
				this.percentOfAnimalsField = value;
				this.percentOfAnimalsFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PercentOfAnimalsSpecified
		{
			get
			{
				return this.percentOfAnimalsFieldSpecified;
			}
			set
			{
				this.percentOfAnimalsFieldSpecified = value;
			}
		}
	}
}
