namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class MonthNumbersType
    {
        private MonthEnum monthField;
        
        private bool monthFieldSpecified;
        
        private int numberField;
        
        private bool numberFieldSpecified;
        
        private ChangeInStockNumbersDuringMonthType changeInStockNumbers;
        
        private bool changeInStockNumbersSpecified;
        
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.numberFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberSpecified {
            get {
                return this.numberFieldSpecified;
            }
            set {
                this.numberFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeInStockNumbersDuringMonthType ChangeInStockNumbers {
            get {
                return this.changeInStockNumbers;
            }
            set {
                this.changeInStockNumbers = value;
                this.changeInStockNumbersSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChangeInStockNumbersSpecified {
            get {
                return this.changeInStockNumbersSpecified;
            }
            set {
                this.changeInStockNumbersSpecified = value;
            }
        }
    }
}
