using System.Xml.Serialization;


namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class FeedSupplementOnBlocksRuleTypeFedOnBlock {
		
		private int blockIDField;
		
		private bool blockIDFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int BlockID {
			get {
				return this.blockIDField;
			}
			set {
				this.blockIDField = value;
				this.blockIDFieldSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BlockIDSpecified {
			get {
				return this.blockIDFieldSpecified;
			}
			set {
				this.blockIDFieldSpecified = value;
			}
		}
	}
}
