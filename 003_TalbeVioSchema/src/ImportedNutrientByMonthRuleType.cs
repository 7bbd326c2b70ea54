using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    //No UI rules

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class ImportedNutrientByMonthRuleType : ManagementRuleType {
        
        private List<MonthValueType> listOfMonthsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthValue", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<MonthValueType> ListOfMonths {
            get {
                if ((this.listOfMonthsField == null)) {
                    this.listOfMonthsField = new List<MonthValueType>();
                }
                return this.listOfMonthsField;
            }
            set {
                this.listOfMonthsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class MonthValueType {
        
        private MonthEnum monthField;
        
        private bool monthFieldSpecified;
        
        private double numberField;
        
        private bool numberFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.monthFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.numberFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberSpecified {
            get {
                return this.numberFieldSpecified;
            }
            set {
                this.numberFieldSpecified = value;
            }
        }
    }
}
