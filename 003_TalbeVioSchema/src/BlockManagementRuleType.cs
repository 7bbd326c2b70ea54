using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockIrrigationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserCropApplicationRuleType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FruitCropManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HortBlockIrrigationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NutrientApplicationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserApplicationRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropRotationManagementRuleType))]
    public class BlockManagementRuleType : ManagementRuleType {

        private int blockIDField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BlockID {
            get { return this.blockIDField; }
            set { this.blockIDField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [IgnoreOnValidation]
        public BlockType Block { get; set; }
    }
}
