using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    public class DairyReplacementEnterpriseType : LivestockEnterpriseType
    {
        /// <summary>
        /// Order for printing in reports
        /// </summary>
        public override int Order { get { return 2; } }

        public override string ToString()
        {
            return "Dairy replacements";
        }

        private List<DairyReplacementMonthlyStockClassType> listOfMonthlyStockRecsField;

        [XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("DairyReplacementMonthlyStockClass", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<DairyReplacementMonthlyStockClassType> ListOfMonthlyStockRecs
        {
            get
            {
                if (listOfMonthlyStockRecsField == null)
                {
                    listOfMonthlyStockRecsField = new List<DairyReplacementMonthlyStockClassType>();
                }
                return listOfMonthlyStockRecsField;
            }
            set { listOfMonthlyStockRecsField = value; }
        }

        public override bool IsAnimalOnFarmOnMonth(OverseerAnalysisTypeScenario scenario, MonthEnum month)
        {
            var spec = this.SpecificationMethod;

            if (spec == SpecificationMethodEnum.MonthlyStockRec)
            {
                return GetStockRecAnimalNumbersOnFarmOnMonth(month) > 0;
            }
            
            return true;
        }

        protected override List<StockClassType> GetListOfStockRecs()
        {
            return this.ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }



        [ValidationRequiredAttribute]
        public void ValidateDairyEnterpriseExists(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            bool dairyEnterprisesExist = scenario.Resources.ListOfEnterprises.OfType<DairyEnterpriseType>().Any();

            // error
            if (!dairyEnterprisesExist)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                         "DairyReplacementEnterpriseType.DairyRequired",
                         string.Format("Dairy replacements have been added but dairy animals have not been entered." + 
                         "  If dairy replacements are brought on to the farm in the absence of a milking herd, enter these as beef animals"),
                         ErrorTypeEnum.Error);
            }
            
        }

        [ValidationRequiredAttribute]
        public void ValidateStockReconciliationHasNumbers(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var farmRef = scenario.Resources.ListOfEnterprises.OfType<DairyEnterpriseType>().FirstOrDefault();
            if (farmRef == null)
                return;

            if (farmRef.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers)
            {
                if(!ListOfMonthlyStockRecs.IsEmpty())
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                             "DairyReplacementEnterpriseType.StockReconciliationNotAllowed",
                             string.Format("Stock reconciliation numbers are not allowed for {0} when Dairy specification method is {1}",
                             Name, SpecificationMethodEnum.DairyPeakCowNumbers), ErrorTypeEnum.Warning);
                
            }
            else if(SpecificationMethod == default(SpecificationMethodEnum) && this.ListOfMonthlyStockRecs.IsEmpty())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "DairyReplacementEnterpriseType.MobRequired",
                        string.Format("Insufficient information has been entered describing stock for dairy replacement enterprise {0} [{1}]. At least one mob is required when entering specific animal numbers.", Name, ID),
                        ErrorTypeEnum.Warning);
            }
        }


        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            return LivestockEnterpriseType.Create<DairyEnterpriseType>("").GetWeightProportionAtAge(ageInMonths);
        }
    }
}
