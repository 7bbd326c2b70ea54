namespace TalbeVio.Schema
{
    /// <summary>
    /// Added by Nutrient Budget
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyReplacementEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NonDairyEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LivestockEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OtherStockEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyEnterpriseType))]
    public class LivestockObjectIDType : OverseerObjectIDType {

        private bool dCDInhibitorAppliedField;
        
        private bool dCDInhibitorAppliedFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DCDInhibitorApplied {
            get {
                return this.dCDInhibitorAppliedField;
            }
            set {
                this.dCDInhibitorAppliedField = value;
                this.dCDInhibitorAppliedFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DCDInhibitorAppliedSpecified {
            get {
                return this.dCDInhibitorAppliedFieldSpecified;
            }
            set {
                this.dCDInhibitorAppliedFieldSpecified = value;
            }
        }
    }
}
