using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SaltBlockProductType : AnimalHealthProductType {
        private System.Collections.Generic.List<NutrientItemType> listOfNutrientsField;
        
        private SaltBlockTypeEnum typeField;
        
        private bool typeFieldSpecified;
        
        private int numberPerYearField;
        
        private bool numberPerYearFieldSpecified;
        
        private double saltWeightField;
        
        private bool saltWeightFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<NutrientItemType> ListOfNutrients {
            get {
                if (this.listOfNutrientsField == null) {
                    this.listOfNutrientsField = new System.Collections.Generic.List<NutrientItemType>();
                }
                return this.listOfNutrientsField;
            }
            set { this.listOfNutrientsField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SaltBlockTypeEnum Type {
            get { return this.typeField; }
            set {
                this.typeField = value;
                this.typeFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get { return this.typeFieldSpecified; }
            set { this.typeFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberPerYear {
            get { return this.numberPerYearField; }
            set {
                this.numberPerYearField = value;
                this.numberPerYearFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberPerYearSpecified {
            get { return this.numberPerYearFieldSpecified; }
            set { this.numberPerYearFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double SaltWeight {
            get { return this.saltWeightField; }
            set {
                this.saltWeightField = value;
                this.saltWeightFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaltWeightSpecified {
            get { return this.saltWeightFieldSpecified; }
            set { this.saltWeightFieldSpecified = value; }
        }

        [ValidationRequired]
        public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (Type != SaltBlockTypeEnum.None) {
                if (NumberPerYear <= 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SaltBlockProductType.Number", string.Format("The number per year of salt product {0} is required", Name));
                }
            } else {
                if (NumberPerYear > 0 && Type == SaltBlockTypeEnum.None) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SaltBlockProductType.Type", string.Format("The Salt block type of salt product {0} is required", Name));
                }
            }

        }


    }
}
