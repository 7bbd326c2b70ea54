namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlInclude(typeof(DairyGoatMonthlyStockClassType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "farmmodel.example")]
    public class DairyGoatStockClassType : StockClassType
    {
        private DairyGoatBreedEnum breedField;

        private bool breedFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DairyGoatBreedEnum Breed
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
    }
}
