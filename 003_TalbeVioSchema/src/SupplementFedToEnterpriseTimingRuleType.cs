/*
 * A supplement timing rule linked to a livestock enterprise object.
 */
namespace TalbeVio.Schema
{
    /// <summary>
    /// Enterprise is XML-ignored, so a deserialised rule holds null there until code assigns it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class SupplementFedToEnterpriseTimingRuleType : SupplementTimingRuleType
    {
        /// <summary>
        /// Gets / Sets the assosciated Enterprise
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreOnValidation]
        public LivestockEnterpriseType Enterprise { get; set; }
    }
}
