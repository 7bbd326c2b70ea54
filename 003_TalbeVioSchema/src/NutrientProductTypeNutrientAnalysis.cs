using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [XmlType(AnonymousType = true, Namespace = "overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class NutrientProductTypeNutrientAnalysis
    {
        private NutrientProductTypeNutrientAnalysisSAnalysis sAnalysisField;
        private NutrientProductTypeNutrientAnalysisPAnalysis pAnalysisField;
        private NutrientProductTypeNutrientAnalysisNAnalysis nAnalysisField;
        private NutrientProductTypeNutrientAnalysisMgAnalysis mgAnalysisField;
        private List<NutrientItemType> listOfNutrientsField;

        public NutrientProductTypeNutrientAnalysis()
        {
            
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public NutrientProductTypeNutrientAnalysisSAnalysis SAnalysis
        {
            get
            {
                if (this.sAnalysisField == null)
                {
                    this.sAnalysisField = new NutrientProductTypeNutrientAnalysisSAnalysis();
                }
                return this.sAnalysisField;
            }
            set { this.sAnalysisField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public NutrientProductTypeNutrientAnalysisPAnalysis PAnalysis
        {
            get
            {
                if (this.pAnalysisField == null)
                {
                    this.pAnalysisField = new NutrientProductTypeNutrientAnalysisPAnalysis();
                }
                return this.pAnalysisField;
            }
            set { this.pAnalysisField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public NutrientProductTypeNutrientAnalysisNAnalysis NAnalysis
        {
            get
            {
                if (this.nAnalysisField == null)
                {
                    this.nAnalysisField = new NutrientProductTypeNutrientAnalysisNAnalysis();
                }
                return this.nAnalysisField;
            }
            set { this.nAnalysisField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public NutrientProductTypeNutrientAnalysisMgAnalysis MgAnalysis
        {
            get
            {
                if (this.mgAnalysisField == null)
                {
                    this.mgAnalysisField = new NutrientProductTypeNutrientAnalysisMgAnalysis();
                }
                return this.mgAnalysisField;
            }
            set { this.mgAnalysisField = value; }
        }

        [XmlArrayItem("NutrientItem", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        public List<NutrientItemType> ListOfNutrients
        {
            get
            {
                if (this.listOfNutrientsField == null)
                {
                    this.listOfNutrientsField = new List<NutrientItemType>();
                }
                return this.listOfNutrientsField;
            }
            set { this.listOfNutrientsField = value; }
        }
    }
}
