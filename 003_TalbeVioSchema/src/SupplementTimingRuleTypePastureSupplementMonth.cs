using System.Xml.Serialization;


namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class SupplementTimingRuleTypePastureSupplementMonth {
		
		private MonthEnum monthField;
		
		private bool monthFieldSpecified;
		
		private int amountField;
		
		private bool amountFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public MonthEnum Month {
			get {
				return this.monthField;
			}
			set {
				this.monthField = value;
				this.monthFieldSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MonthSpecified {
			get {
				return this.monthFieldSpecified;
			}
			set {
				this.monthFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Amount {
			get {
				return this.amountField;
			}
			set {
				this.amountField = value;
				this.amountFieldSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AmountSpecified {
			get {
				return this.amountFieldSpecified;
			}
			set {
				this.amountFieldSpecified = value;
			}
		}
	}
}
