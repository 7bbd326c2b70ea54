using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CropRotationManagementRuleType : BlockManagementRuleType {
        private System.Collections.Generic.List<CropDetailMonthType> listOfCropDetailMonthsField;
        
        private int yearField;
        
        private bool yearFieldSpecified;
        
        private int yearIndexField;
        
        private bool yearIndexFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CropDetailMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<CropDetailMonthType> ListOfCropDetailMonths {
            get {
                if (this.listOfCropDetailMonthsField == null) {
                    this.listOfCropDetailMonthsField = new System.Collections.Generic.List<CropDetailMonthType>();
                }
                return this.listOfCropDetailMonthsField;
            }
            set { this.listOfCropDetailMonthsField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Year {
            get { return this.yearField; }
            set {
                this.yearField = value;
                this.yearFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearSpecified {
            get { return this.yearFieldSpecified; }
            set { this.yearFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int YearIndex {
            get { return this.yearIndexField; }
            set {
                this.yearIndexField = value;
                this.yearIndexFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearIndexSpecified {
            get { return this.yearIndexFieldSpecified; }
            set { this.yearIndexFieldSpecified = value; }
        }
    }
}
