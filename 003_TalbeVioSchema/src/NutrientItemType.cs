using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class NutrientItemType {
        
        private NutrientEnum nutrientField;
        
        private bool nutrientFieldSpecified;
        
        private double valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NutrientEnum Nutrient {
            get { return this.nutrientField; }
            set {
                this.nutrientField = value;
                this.nutrientFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NutrientSpecified {
            get { return this.nutrientFieldSpecified; }
            set { this.nutrientFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Value {
            get { return this.valueField; }
            set {
                this.valueField = value;
                this.valueFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get { return this.valueFieldSpecified; }
            set { this.valueFieldSpecified = value; }
        }
    }
}
