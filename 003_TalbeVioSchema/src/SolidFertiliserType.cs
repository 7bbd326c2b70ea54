using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
  public partial class SolidFertiliserType : NutrientProductType
  {

  }
}
