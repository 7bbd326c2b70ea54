using System.Linq;
using System.Xml.Serialization;
namespace TalbeVio.Schema { 

    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class SolubleFertiliserType : NutrientProductType
    {
        [ValidationRequired]
        public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SolubleFertiliserType.Nutrients",
                    "Nutrient values must be greater than 0");
            }
            if (NutrientAnalysis.ListOfNutrients.Sum(p => p.Value) == 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SolubleFertiliserType.Nutrients","Please enter nutrient application rates for soluble fertiliser");
            }
        }
    }
}
