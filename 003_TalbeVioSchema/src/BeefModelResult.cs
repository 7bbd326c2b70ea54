namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class BeefModelResult : WeanedAndBirthModelResult {
    }
}
