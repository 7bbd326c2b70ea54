namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlIncludeAttribute(typeof(ModelSheepRequest))]
    [XmlIncludeAttribute(typeof(ModelDairyWeanedAndBirthRequest))]
    [XmlIncludeAttribute(typeof(ModelDairyGoatRequest))]
    [XmlIncludeAttribute(typeof(ModelDeerRequest))]
    [XmlIncludeAttribute(typeof(ModelBeefRequest))]
    [XmlIncludeAttribute(typeof(ModelDairyRequest))]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    [XmlIncludeAttribute(typeof(ModelDairyProductionRequest))]
    public partial class ModelWeanedAndBirthRequest : TalbeVioModelRequestItem {
    }
}
