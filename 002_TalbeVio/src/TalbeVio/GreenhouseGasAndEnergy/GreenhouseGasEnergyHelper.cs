using System;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Model;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    internal static class GreenhouseGasEnergyHelper
    {
        public static GhGSourceEnum EnterpriseToGhGSource(LivestockEnterprise enterprise)
        {
            // Dairy is tested before replacements, so a type that is both maps to Dairy.
            if (enterprise is Enterprise.Dairy.DairyEnterprise)
                return GhGSourceEnum.Dairy;
            if (enterprise is Enterprise.Dairy.DairyReplacementEnterprise)
                return GhGSourceEnum.DairyReplacements;
            /* SHEEP BLOCK */
            if (enterprise is SheepEnterprise)
                return GhGSourceEnum.Sheep;
            /* BEEF BLOCK*/
            if (enterprise is BeefEnterprise)
                return GhGSourceEnum.Beef;
            /* DEER BLOCK*/
            if (enterprise is DeerEnterprise)
                return GhGSourceEnum.Deer;
            /* DAIRY GOAT */
            if (enterprise is Enterprise.DairyGoat.DairyGoatEnterprise)
                return GhGSourceEnum.DairyGoats;
            if (enterprise is Enterprise.Other.OtherEnterprise)
                return GhGSourceEnum.Other;

            // Any other enterprise type throws, so a new enterprise type must be added here before
            // greenhouse-gas runs.
            throw new NotSupportedException(string.Format("{0} is not supported in the GHG model", enterprise.ToString()));

        }
    }
}
