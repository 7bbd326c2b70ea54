using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropDefoliationGrazingType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropPriorGrazingType))]
    public class AnimalGrazingType {
        
        private System.Collections.Generic.List<CropGrazedByEnterpriseType> listOfCropGrazedByEnterprisesField;
        
        private AnimalSourceEnum animalSourceField;
        
        private bool animalSourceFieldSpecified;
        
        private AnimalTypesEnum animalTypeField;
        
        private bool animalTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CropGrazedByEnterprise", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<CropGrazedByEnterpriseType> ListOfCropGrazedByEnterprises {
            get {
                if (this.listOfCropGrazedByEnterprisesField == null) {
                    this.listOfCropGrazedByEnterprisesField = new System.Collections.Generic.List<CropGrazedByEnterpriseType>();
                }
                return this.listOfCropGrazedByEnterprisesField;
            }
            set { this.listOfCropGrazedByEnterprisesField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AnimalSourceEnum AnimalSource {
            get { return this.animalSourceField; }
            set {
                this.animalSourceField = value;
                this.animalSourceFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalSourceSpecified {
            get { return this.animalSourceFieldSpecified; }
            set { this.animalSourceFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AnimalTypesEnum AnimalType {
            get { return this.animalTypeField; }
            set {
                this.animalTypeField = value;
                this.animalTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalTypeSpecified {
            get { return this.animalTypeFieldSpecified; }
            set { this.animalTypeFieldSpecified = value; }
        }

        public virtual bool HasData() {
            return (AnimalSource != AnimalSourceEnum.Undefined) || (AnimalType != AnimalTypesEnum.Undefined) || ListOfCropGrazedByEnterprises.Any();
        }

        public virtual void ValidateGrazing(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks) {
                var grazedPercent = ListOfCropGrazedByEnterprises.Sum(p => p.GrazedPercentage);
                if (grazedPercent != 100) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "AnimalGrazingType.PastureConsumed", "The percentage of crop grazed must equal 100%");
                    return;
                } else if (AnimalType != AnimalTypesEnum.Undefined) {
                    SchemaValidationHelper.AddError(errorHandler
                            , errorKeys
                            , "AnimalGrazingType.FarmAnimalsWithGeneralised"
                            , string.Format("Farm animals are specified as grazing a crop month however the AnimalType is also set to {0}.  Please specify one or the other.", AnimalType));
                }
            } else if (AnimalSource == AnimalSourceEnum.Standalonegeneralisedanimaltype) {
                if (!AnimalTypeSpecified || AnimalType == AnimalTypesEnum.Undefined) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "AnimalGrazingType.GeneralizedAnimal", "A type of animal is required for Animals grazing pasture on a Crop Block");
                    return;
                } else if (ListOfCropGrazedByEnterprises.Any()) {
                    SchemaValidationHelper.AddError(errorHandler
                            , errorKeys
                            , "AnimalGrazingType.GeneralizedAnimalWithFarmAnimals"
                            , "A generalised animal type as well as farm animals grazing pasture has been entered on a crop block.  Please specify one or the other only per crop month");
                }
            }
        }
    }
}
