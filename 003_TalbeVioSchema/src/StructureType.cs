using System.Collections.Generic;
using System.Xml.Serialization;
namespace TalbeVio.Schema { 
    [XmlInclude(typeof(FeedPadStructureType))]
    [XmlInclude(typeof(WinteringPadStructureType))]
    [XmlInclude(typeof(InShedFeedingSystemType))]
    [XmlType(Namespace = "overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlInclude(typeof(WinterStandoffStructureType))]
    public class StructureType : PhysicalStructureType {

        public static IEnumerable<StructureType> GetSupportedStructures()
        {
            yield return new FeedPadStructureType();
            yield return new InShedFeedingSystemType();
            yield return new WinteringPadStructureType();
            yield return new WinterStandoffStructureType();
        }

        public virtual IEnumerable<LivestockEnterpriseType> GetPermittedEnterprises (OverseerAnalysisTypeScenario scenario){
            return new List<LivestockEnterpriseType>();

        }
    }

}
