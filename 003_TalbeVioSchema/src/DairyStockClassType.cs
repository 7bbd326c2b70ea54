namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlInclude(typeof(DairyMonthlyStockClassType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "farmmodel.example")]
    public class DairyStockClassType : StockClassType
    {

        private DairyBreedEnum breedField;

        private bool breedFieldSpecified;

        private CalvingTimesType calvingTimesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DairyBreedEnum Breed
        {
            get
            {
                return this.breedField;
            }
            set
            {
                this.breedField = value;
                this.breedFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreedSpecified
        {
            get
            {
                return this.breedFieldSpecified;
            }
            set
            {
                this.breedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CalvingTimesType CalvingTimes
        {
            get
            {
                if ((this.calvingTimesField == null))
                {
                    this.calvingTimesField = new CalvingTimesType();
                }
                return this.calvingTimesField;
            }
            set
            {
                this.calvingTimesField = value;
            }
        }
    }

}
