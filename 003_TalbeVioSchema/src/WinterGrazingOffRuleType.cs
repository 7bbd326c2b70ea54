using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class WinterGrazingOffRuleType : StockManagementRuleType {
		
		private List<WinterGrazingOffMonthType> listOfWinterGrazingOffMonthsField;
		
		private bool isGrazedOutFirstField;
		
		private bool isGrazedOutFirstFieldSpecified;

		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("WinterGrazingOffMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<WinterGrazingOffMonthType> ListOfWinterGrazingOffMonths {
			get {
				if (this.listOfWinterGrazingOffMonthsField == null) {
					this.listOfWinterGrazingOffMonthsField = new List<WinterGrazingOffMonthType>();
				}
				return this.listOfWinterGrazingOffMonthsField;
			}
			set {
				this.listOfWinterGrazingOffMonthsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool IsGrazedOutFirst {
			get {
				return this.isGrazedOutFirstField;
			}
			set {
				this.isGrazedOutFirstField = value;
				this.isGrazedOutFirstFieldSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsGrazedOutFirstSpecified {
			get {
				return this.isGrazedOutFirstFieldSpecified;
			}
			set {
				this.isGrazedOutFirstFieldSpecified = value;
			}
		}

		[ValidationRequired]
		public void ValidateGrazingOff(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			foreach (var item in ListOfWinterGrazingOffMonths)
			{
			    if ((int) item.Month < 4 || (int) item.Month > 9)
			    {
			        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterGrazingOffRuleType.Months",
			                                        "Month removed for grazing must be between April and September");
			    }
				else
					if (item.PercentOfAnimals > 100 || item.PercentOfAnimals < 0)
					{
					    SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("MonthsGrazing[{0}]", (int) item.Month),
					                                    string.Format("The percentage of animals removed cannot be greater than 100% for {0}",
					                                                  item.Month));
					}
			}

		}

		[ValidationRequired]
		public void ValidateGrazingOffAndStructureGrazing(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			var structureRules =
					scenario.Management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().
							Where(@record => @record.EnterpriseID == EnterpriseID);
			var grazingMonths = GetGrazingMonths();

			foreach (var rule in structureRules)
			    foreach (var grazingMonth in grazingMonths)
					if (rule.IsGrazingOnMonth(grazingMonth.Month))
					{
					    var percentageGrazing = rule.GetPercentageGrazing(grazingMonth.Month);
					    if (percentageGrazing + grazingMonth.PercentOfAnimals > 100)
					    {
					        SchemaValidationHelper.AddError(errorHandler, errorKeys,
					            "WinterGrazingOffRuleType.GrazingOff",
					            string.Format(
					                "Animals are specified as grazing off for {0} but they are added to grazing on a structure [{2}] with ID {1} for this same period",
					                grazingMonth.Month, rule.StructureID, rule.Structure.Name));
					        break;
					    }
					}
		}

	    private IEnumerable<WinterGrazingOffMonthType> GetGrazingMonths()
	    {
            return ListOfWinterGrazingOffMonths.Where(p => p.PercentOfAnimals > 0);
	    }
	}
}
