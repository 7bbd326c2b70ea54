using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    /// <summary>
    /// How the farm dairy effluent is stored, separated and disposed of.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class FarmDairyEffluentSystemType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EffluentDisposalEnum EffluentDisposal { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LiquidEffluentDisposalMethodEnum LiquidEffluentDisposal { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PondFrequency { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SeparatedSolidsDisposalMethodEnum PondsSolidsDisposal { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SolidSeparation { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SeparatedSolidsDisposalMethodEnum SeparatedSolidsDisposal { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EffluentStorageMethodEnum EffluentStorageMethod { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeInStorage { get; set; }
    }
}
