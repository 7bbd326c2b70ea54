namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class FeedPadMonthType : MonthAllocationType
	{
		
		private double percentOfMilkingCowsField;
		
		private bool percentOfMilkingCowsFieldSpecified;
		
		private double timeOnPad_hrsDayField;
		
		private bool timeOnPad_hrsDayFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double MilkingCowsPercentage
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
		public bool MilkingCowsPercentageSpecified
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
		public double TimeOnPad_hrsDay
		{
			get
			{
				return this.timeOnPad_hrsDayField;
			}
			set
			{
				this.timeOnPad_hrsDayField = value;
				this.timeOnPad_hrsDayFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeOnPad_hrsDaySpecified
		{
			get
			{
				return this.timeOnPad_hrsDayFieldSpecified;
			}
			set
			{
				this.timeOnPad_hrsDayFieldSpecified = value;
			}
		}
	}
}
