using System.Xml.Serialization;
using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Schema
{
	/// <summary>
	/// Irrigation management of a block throughout the year.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(HortBlockIrrigationManagementRuleType))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class BlockIrrigationManagementRuleType : BlockManagementRuleType {
		
		private List<GenericBlockIrrigationMonthType> listOfBlockIrrigationMonthsField;

		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("BlockIrrigationMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<GenericBlockIrrigationMonthType> ListOfBlockIrrigationMonths {
			get {
				if (this.listOfBlockIrrigationMonthsField == null) {
					this.listOfBlockIrrigationMonthsField = new List<GenericBlockIrrigationMonthType>();
				}
				return this.listOfBlockIrrigationMonthsField;
			}
			set {
				this.listOfBlockIrrigationMonthsField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class HortBlockIrrigationManagementRuleType : BlockIrrigationManagementRuleType {
	}
}
