using System.Xml.Serialization;


namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class HarvestSupplementRuleType : SupplementAmountRuleType, ISupplementSourceRule {
		
		private int blockIDField;
		
		private bool blockIDFieldFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int BlockID {
			get {
				return this.blockIDField;
			}
			set {
				this.blockIDField = value;
				this.blockIDFieldFieldSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BlockIDSpecified {
			get {
				return this.blockIDFieldFieldSpecified;
			}
			set {
				this.blockIDFieldFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public double DryMatterRemoved { get; set; }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public BlockType Block { get; set; }
	}

}
