using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    //No UI rule

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class ImportedNutrientRuleType : ManagementRuleType {
        
        private List<NutrientItemType> listOfNutrientsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<NutrientItemType> ListOfNutrients {
            get {
                if ((this.listOfNutrientsField == null)) {
                    this.listOfNutrientsField = new List<NutrientItemType>();
                }
                return this.listOfNutrientsField;
            }
            set {
                this.listOfNutrientsField = value;
            }
        }
    }
}
