using System.Xml.Serialization;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class FertiliserCropApplicationRuleType : FertiliserApplicationRuleType {
		private int cropIDField;

		private bool cropIDFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int CropID {
			get {
				return this.cropIDField;
			}
			set {
				this.cropIDField = value;
				this.cropIDFieldSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CropIDSpecified {
			get {
				return this.cropIDFieldSpecified;
			}
			set {
				this.cropIDFieldSpecified = value;
			}
		}


        [ValidationRequired]
        public void ValidateNitrogenApplicationMethodRequired(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var firstDrillAppMonth = ListOfFertAppMonths.FirstOrDefault() as FertiliserCropApplicationMonthType;
            var hasNFertMethodDefined = firstDrillAppMonth != null && firstDrillAppMonth.NFertAppMethod != NitrogenFertAppMethodEnum.None;

            if (NutrientProduct is SolubleFertiliserType)
            {
                var snp = NutrientProduct as SolubleFertiliserType;
                if (snp.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.N).Value > 0 && !hasNFertMethodDefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "FertiliserCropApplicationRuleType.NitrogenMethodRequired",
                        string.Format(
                            "Nitrogen application method required for crop application rotation with ID {0} of Fertiliser soluble product {1}",
                            ID, NutrientProduct.ID));
                }
            }
            else
                if (NutrientProduct is SolidFertiliserType)
                {
                    var snp = NutrientProduct as SolidFertiliserType;
                    if (snp.NutrientAnalysis.NAnalysis.Sum() > 0 && !hasNFertMethodDefined)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys,
                            "FertiliserCropApplicationRuleType.NitrogenMethodRequired",
                            string.Format(
                                "Nitrogen application method required for crop application rotation with ID {0} of Fertiliser solid product {1}",
                                ID, NutrientProduct.ID));
                    }
                }
                else
                    if (NutrientProduct is FertiliserProductType)
                    {
                        var db = NutrientProduct as FertiliserProductType;
                        if (db.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.N).Value > 0 && !hasNFertMethodDefined)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                "FertiliserCropApplicationRuleType.NitrogenMethodRequired",
                                string.Format(
                                    "Nitrogen application method required for crop application rotation with ID {0} of Fertiliser product {1}",
                                    ID, NutrientProduct.ID));
                        }
                    }
        }
	}
}
