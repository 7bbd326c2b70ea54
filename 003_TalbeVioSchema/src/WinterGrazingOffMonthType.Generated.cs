namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class WinterGrazingOffMonthType : MonthAllocationType
	{
		
		private double percentOfAnimalsField;
		
		private bool percentOfAnimalsFieldSpecified;
		
		private double hoursPerDayGrazingField;
		
		private bool hoursPerDayGrazingFieldSpecified;
		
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
		public double HoursPerDayGrazing
		{
			get
			{
				return this.hoursPerDayGrazingField;
			}
			set
			{
				this.hoursPerDayGrazingField = value;
				this.hoursPerDayGrazingFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HoursPerDayGrazingSpecified
		{
			get
			{
				return this.hoursPerDayGrazingFieldSpecified;
			}
			set
			{
				this.hoursPerDayGrazingFieldSpecified = value;
			}
		}
	}
}
