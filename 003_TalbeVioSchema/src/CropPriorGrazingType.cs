namespace TalbeVio.Schema
{
    using System.Linq;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CropPriorGrazingType : AnimalGrazingType {

        private bool priorFarmRatioField;

        private bool priorFarmRatioFieldSpecified;

        [XmlAttributeAttribute()]
        public bool PriorFarmRatio {
            get {
                return this.priorFarmRatioField;
            }
            set {
                this.priorFarmRatioField = value;
                this.priorFarmRatioFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool PriorFarmRatioSpecified {
            get {
                return this.priorFarmRatioFieldSpecified;
            }
            set {
                this.priorFarmRatioFieldSpecified = value;
            }
        }

        [ValidationRequired()]
        public override void ValidateGrazing(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks)
            {
                if (PriorFarmRatio)
                {
                    var enterpriseTotal = ListOfCropGrazedByEnterprises.Sum(p => p.GrazedPercentage);

                    if (enterpriseTotal > 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropPriorGrazingType.EvenConsumption",
                                                        "Enterprises cannot be grazing on a Crop block when Prior farm ratio has been defined");
                    }
                }
                else {
                    base.ValidateGrazing(scenario, errorHandler, errorKeys);
                }

            }
            else {
                base.ValidateGrazing(scenario, errorHandler, errorKeys);
            }
        }
    }
}
