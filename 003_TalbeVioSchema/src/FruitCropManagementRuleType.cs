using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [ValidationRequired]
    public class FruitCropManagementRuleType : BlockManagementRuleType {

        private HortSystemEnum cropTypeField;
        
        private bool cropTypeFieldSpecified;
        
        private double productYieldField;
        
        private bool productYieldFieldSpecified;
        
        private HortProductYieldEnum productYieldUnitField;
        
        private bool productYieldUnitFieldSpecified;
        
        private double percentRejectedField;
        
        private bool percentRejectedFieldSpecified;
        
        private int ageOfTrees_yrsField;
        
        private bool ageOfTrees_yrsFieldSpecified;
        
        private PruningDisposalMethodEnum pruningDisposalMethodField;
        
        private bool pruningDisposalMethodFieldSpecified;
        
        private bool isCultivatedAtEstablishmentField;
        
        private bool isCultivatedAtEstablishmentFieldSpecified;
        
        private UnderStoreyEnum understoreyField;
        
        private bool understoreyFieldSpecified;
        
        private int numberOfSpraysCANField;
        
        private bool numberOfSpraysCANFieldSpecified;
        
        private int numberOfSpraysCNField;
        
        private bool numberOfSpraysCNFieldSpecified;
        
        private int numberOfSpraysUreaField;
        
        private bool numberOfSpraysUreaFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HortSystemEnum CropType {
            get { return this.cropTypeField; }
            set {
                this.cropTypeField = value;
                this.cropTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CropTypeSpecified {
            get { return this.cropTypeFieldSpecified; }
            set { this.cropTypeFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ProductYield {
            get { return this.productYieldField; }
            set {
                this.productYieldField = value;
                this.productYieldFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductYieldSpecified {
            get { return this.productYieldFieldSpecified; }
            set { this.productYieldFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HortProductYieldEnum ProductYieldUnit {
            get { return this.productYieldUnitField; }
            set {
                this.productYieldUnitField = value;
                this.productYieldUnitFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductYieldUnitSpecified {
            get { return this.productYieldUnitFieldSpecified; }
            set { this.productYieldUnitFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double RejectPercentage {
            get { return this.percentRejectedField; }
            set {
                this.percentRejectedField = value;
                this.percentRejectedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RejectPercentageSpecified {
            get { return this.percentRejectedFieldSpecified; }
            set { this.percentRejectedFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AgeOfTrees_yrs {
            get { return this.ageOfTrees_yrsField; }
            set {
                this.ageOfTrees_yrsField = value;
                this.ageOfTrees_yrsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AgeOfTrees_yrsSpecified {
            get { return this.ageOfTrees_yrsFieldSpecified; }
            set { this.ageOfTrees_yrsFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PruningDisposalMethodEnum PruningDisposalMethod {
            get { return this.pruningDisposalMethodField; }
            set {
                this.pruningDisposalMethodField = value;
                this.pruningDisposalMethodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PruningDisposalMethodSpecified {
            get { return this.pruningDisposalMethodFieldSpecified; }
            set { this.pruningDisposalMethodFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCultivatedAtEstablishment {
            get { return this.isCultivatedAtEstablishmentField; }
            set {
                this.isCultivatedAtEstablishmentField = value;
                this.isCultivatedAtEstablishmentFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCultivatedAtEstablishmentSpecified {
            get { return this.isCultivatedAtEstablishmentFieldSpecified; }
            set { this.isCultivatedAtEstablishmentFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UnderStoreyEnum Understorey {
            get { return this.understoreyField; }
            set {
                this.understoreyField = value;
                this.understoreyFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnderstoreySpecified {
            get { return this.understoreyFieldSpecified; }
            set { this.understoreyFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfSpraysCAN {
            get { return this.numberOfSpraysCANField; }
            set {
                this.numberOfSpraysCANField = value;
                this.numberOfSpraysCANFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfSpraysCANSpecified {
            get { return this.numberOfSpraysCANFieldSpecified; }
            set { this.numberOfSpraysCANFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfSpraysCN {
            get { return this.numberOfSpraysCNField; }
            set {
                this.numberOfSpraysCNField = value;
                this.numberOfSpraysCNFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfSpraysCNSpecified {
            get { return this.numberOfSpraysCNFieldSpecified; }
            set { this.numberOfSpraysCNFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfSpraysUrea {
            get { return this.numberOfSpraysUreaField; }
            set {
                this.numberOfSpraysUreaField = value;
                this.numberOfSpraysUreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfSpraysUreaSpecified {
            get { return this.numberOfSpraysUreaFieldSpecified; }
            set { this.numberOfSpraysUreaFieldSpecified = value; }
        }

        [ValidationRequired]
        public void ValidateManagement(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (ProductYield <= 0 && AgeOfTrees_yrs > 2) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FruitCropManagementRuleType.ProductYield", "Product yield must be greater than zero for fruit crop blocks");
            }

            if (AgeOfTrees_yrs <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FruitCropManagementRuleType.AgeOfTrees_yrs", "Age of trees must be greater than zero for fruit crop blocks");
            } else if (AgeOfTrees_yrs > 1 && IsCultivatedAtEstablishment) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FruitCropManagementRuleType.CultivationAtEstablishment", "You cannot specify cultivation at estabilishment if your tree age is 1 year", ErrorTypeEnum.Warning);
            } else if (RejectPercentage < 0 || RejectPercentage > 100) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FruitCropManagementRuleType.RejectPercentage", "Product reject must be in the range 0-100%", ErrorTypeEnum.Warning);
            }
        }

    }
}
