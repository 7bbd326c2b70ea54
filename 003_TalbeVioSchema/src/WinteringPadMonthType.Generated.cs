namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class WinteringPadMonthType : MonthAllocationType
	{
		
		private double percentOfAnimalsField;
		
		private bool percentOfAnimalsFieldSpecified;
		
		private double hoursGrazingField;
		
		private bool hoursGrazingFieldSpecified;
		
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double HoursGrazing
		{
			get
			{
				return this.hoursGrazingField;
			}
			set
			{
				this.hoursGrazingField = value;
				this.hoursGrazingFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HoursGrazingSpecified
		{
			get
			{
				return this.hoursGrazingFieldSpecified;
			}
			set
			{
				this.hoursGrazingFieldSpecified = value;
			}
		}
	}
}
