namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class WinterStandOffMonthType : MonthAllocationType
	{
		
		private int percentOfMilkingCowsField;
		
		private bool percentOfMilkingCowsFieldSpecified;
		
		private double timeOnStandOff_hrsDayField;
		
		private bool timeOnStandOff_hrsDayFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int PercentOfMilkingCows
		{
			get
			{
				return this.percentOfMilkingCowsField;
			}
			set
			{
				this.percentOfMilkingCowsField = value;
				this.percentOfMilkingCowsFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PercentOfMilkingCowsSpecified
		{
			get
			{
				return this.percentOfMilkingCowsFieldSpecified;
			}
			set
			{
				this.percentOfMilkingCowsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double TimeOnStandOff_hrsDay
		{
			get
			{
				return this.timeOnStandOff_hrsDayField;
			}
			set
			{
				this.timeOnStandOff_hrsDayField = value;
				this.timeOnStandOff_hrsDayFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeOnStandOff_hrsDaySpecified
		{
			get
			{
				return this.timeOnStandOff_hrsDayFieldSpecified;
			}
			set
			{
				this.timeOnStandOff_hrsDayFieldSpecified = value;
			}
		}
	}
}
