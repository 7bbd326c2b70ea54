using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [XmlInclude(typeof(SolubleFertiliserType))]
    [XmlType(Namespace = "overseer.org.nz")]
    [XmlInclude(typeof(SolidFertiliserType))]
    [XmlInclude(typeof(OrganicFertiliserType))]
    [XmlInclude(typeof(LimeType))]
    [XmlInclude(typeof(FertiliserProductType))]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class NutrientProductType : OverseerObjectIDType
    {
        private NutrientProductTypeNutrientAnalysis nutrientAnalysisField;

        #region XML_schema
         [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
         public NutrientProductTypeNutrientAnalysis NutrientAnalysis
         {
             get
             {
                 if (this.nutrientAnalysisField == null)
                 {
                     this.nutrientAnalysisField = new NutrientProductTypeNutrientAnalysis();
                 }
                 return this.nutrientAnalysisField;
             }
             set
             {
                 this.nutrientAnalysisField = value;
             }
         }
         #endregion
    }
}
