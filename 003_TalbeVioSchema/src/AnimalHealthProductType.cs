using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrenchProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaltBlockProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BulkProductApplicationProductType))]
    public class AnimalHealthProductType : OverseerObjectIDType {
        
        private int enterpriseIDField;
        
        private bool enterpriseIDFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EnterpriseID {
            get { return this.enterpriseIDField; }
            set {
                this.enterpriseIDField = value;
                this.enterpriseIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnterpriseIDSpecified {
            get { return this.enterpriseIDFieldSpecified; }
            set { this.enterpriseIDFieldSpecified = value; }
        }
        
        /// <summary>
        /// The enterprise named by EnterpriseID; set when the request's references are fixed up.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public LivestockEnterpriseType Enterprise { get; set; }
    }
    
    /// <summary>
    /// Yearly amounts of bulk products applied to an enterprise by drenching, pasture dusting or
    /// adding to supplements.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class BulkProductApplicationProductType : AnimalHealthProductType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgOxide_kgYr { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgSulphate_kgYr { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgChloride_kgYr { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Salt_kgYr { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LimeFlour_kgYr { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Phosphate_kgYr { get; set; }
    }
}
