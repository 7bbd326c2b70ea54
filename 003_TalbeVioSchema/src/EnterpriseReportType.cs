namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class EnterpriseMonthReportType {
		
		private int enterpriseIdField;
		
		private List<MonthValueType> listOfMetabolicRequirementsField;
		
		private List<MonthValueType> listOfDryMatterField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int EnterpriseID {
			get {
				return this.enterpriseIdField;
			}
			set {
				this.enterpriseIdField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("MetabolicItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<MonthValueType> MetabolicRequirements {
			get {
				if ((this.listOfMetabolicRequirementsField == null)) {
					this.listOfMetabolicRequirementsField = new List<MonthValueType>();
				}
				return this.listOfMetabolicRequirementsField;
			}
			set {
				this.listOfMetabolicRequirementsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("DryMatterItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<MonthValueType> DryMatterConsumed {
			get {
				if ((this.listOfDryMatterField == null)) {
					this.listOfDryMatterField = new List<MonthValueType>();
				}
				return this.listOfDryMatterField;
			}
			set {
				this.listOfDryMatterField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class EnterpriseReportType : ScenarioReportType {
		
		private List<EnterpriseMonthReportType> listofEnterprisesField;

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("EnterpriseReportItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<EnterpriseMonthReportType> ListOfEnterpriseReports {
			get {
				if ((this.listofEnterprisesField == null)) {
					this.listofEnterprisesField = new List<EnterpriseMonthReportType>();
				}
				return this.listofEnterprisesField;
			}
			set {
				this.listofEnterprisesField = value;
			}
		}
	}
}
