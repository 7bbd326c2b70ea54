using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class InShedFeedingSystemType : StructureType {
        public override string ToString() {
            return "Milking shed feeding";
        }

        public override IEnumerable<LivestockEnterpriseType> GetPermittedEnterprises(OverseerAnalysisTypeScenario scenario) {
            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DairyEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DairyEnterpriseType);

            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DairyGoatEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DairyGoatEnterpriseType);
        }
    }
}
