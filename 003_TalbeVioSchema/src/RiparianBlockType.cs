namespace TalbeVio.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    [IgnoreOnValidation("Soil")]
    [IgnoreOnValidation("Climate")]
    [IgnoreOnValidation("BlockEffluentApplication")]
    public class RiparianBlockType : BlockType
    {

        private RiparianStripFeatureType riparianStripField;

        private bool riparianStripFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RiparianStripFeatureType RiparianStrip
        {
            get
            {
                if (this.riparianStripField == null)
                {
                    this.riparianStripField = new RiparianStripFeatureType();
                }
                return this.riparianStripField;
            }
            set
            {
                this.riparianStripField = value;
                this.riparianStripFieldSpecified = value != null;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RiparianStripSpecified
        {
            get
            {
                return this.riparianStripFieldSpecified;
            }
            set
            {
                this.riparianStripFieldSpecified = value;
            }
        }
       
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override BlockTypeEnum TypeOfBlock
        {
            get
            {
                return BlockTypeEnum.Riparian;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override bool IsSourceOfRiparianRunOff
        {
            get
            {
               return false;
            }
        }
        
        public override void ValidateDistanceFromCoast(IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
        {
            
        }
    }
}
