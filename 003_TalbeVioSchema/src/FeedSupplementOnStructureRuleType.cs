using System.Xml.Serialization;


namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class FeedSupplementOnStructureRuleType : SupplementAmountRuleType, ISupplementDestinationRule {
		
		private int destinationIDField;
		
		private bool destinationIDFieldSpecified;
		
		private SuppUtilBinEnum utilisationField;
		
		private bool utilisationFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SuppUtilBinEnum Utilisation {
			get {
				return this.utilisationField;
			}
			set {
				this.utilisationField = value;
				this.utilisationFieldSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UtilisationSpecified {
			get {
				return this.utilisationFieldSpecified;
			}
			set {
				this.utilisationFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int StructureID {
			get {
				return this.destinationIDField;
			}
			set {
				this.destinationIDField = value;
				this.destinationIDFieldSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StructureIDSpecified {
			get {
				return this.destinationIDFieldSpecified;
			}
			set {
				this.destinationIDFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public StructureType Structure { get; set; }
	}
}
