namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class IrrNutConcsType
    {
        private System.Collections.Generic.List<NutrientItemType> listOfNutrientsField;

        private IrrSourceEnum irrSourceField;

        private bool irrSourceFieldSpecified;

        private IrrUnitsEnum irrUnitsField;

        private bool irrUnitsFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<NutrientItemType> ListOfNutrients {
            get {
                if ((this.listOfNutrientsField == null)) {
                    this.listOfNutrientsField = new System.Collections.Generic.List<NutrientItemType>();
                }
                return this.listOfNutrientsField;
            }
            set {
                this.listOfNutrientsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IrrSourceEnum IrrSource {
            get {
                return this.irrSourceField;
            }
            set {
                this.irrSourceField = value;
                this.irrSourceFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrrSourceSpecified {
            get {
                return this.irrSourceFieldSpecified;
            }
            set {
                this.irrSourceFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IrrUnitsEnum IrrUnits {
            get {
                return this.irrUnitsField;
            }
            set {
                this.irrUnitsField = value;
                this.irrUnitsFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrrUnitsSpecified {
            get {
                return this.irrUnitsFieldSpecified;
            }
            set {
                this.irrUnitsFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public void ValidateNutrients(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (IsNutrientInfoRequired())
            {
                if (this.IrrUnits == IrrUnitsEnum.None)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Units", "Irrigation concentration units cannot be None when specifying nutrient values");
                }

                if (this.ListOfNutrients != null && this.ListOfNutrients.IsNotEmpty())
                {
                    if (!this.ListOfNutrients.Exists(p => p.Value != 0))
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Nutrients", "At least one nutrient concentration must be greater than zero for irrigation values");
                        return;
                    }
                    else if (this.ListOfNutrients.Exists(p => p.Value < 0))
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Nutrients", "All nutrient concentration must be zero or more for irrigation values");
                        return;
                    }
                }
                else
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Nutrients", "At least one nutrient concentration must be added for irrigation values");
                    return;
                }
            }
            else // Not applicable
            {
                if (this.ListOfNutrients.Sum(p => p.Value) > 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Nutrients", string.Format("Nutrient concentrations must be 0 if irrigation source is {0}", this.IrrSource));
                }

                if (this.IrrUnits != IrrUnitsEnum.None)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "IrrNutConcsType.Units", "Irrigation concentration units is invalid when source is not one of Block Specific or Computer default");
                }
            }
        }

        public bool IsNutrientInfoRequired()
        {
            return IrrSource == IrrSourceEnum.Blockspecific || IrrSource == IrrSourceEnum.Computerdefault;
        }
    }
}
