/*
 * Names the soil values by fixed integer keys. No member is 0, so an unset SoilDataEnum names no
 * soil value.
 */
namespace TalbeVio.Farm.Block.Soil 
{
    /// <summary>
    /// Enumeration of the supported Soil Values
    /// </summary>
    public enum SoilDataEnum
    {
        /// <summary>
        /// The numbers are fixed keys into soil data from 1 to 47, and soiBlank still holds 33.
        /// </summary>
        soiSlowP=1,
        soiPloss=2,
        soiKcurvature=3,
        soiKmaxlevel=4,
        soiOlsenf =5,
        soiOlSeng =6,
        soiPchange =7,
        soiKchange=8,
        soiBD=9,
        soiCaW=10,
        soiMgW=11,
        soiNaW=12,
        soiDep=13,
        soiMC=14,
        soiTemp=15,
        soiOrigBC=16,
        soiAdjCa=17,
        soiAdjMg=18,
        soiAdjNa=19,
        soiQTCaconv=20,
        soiQTMgconv=21,
        soiQTNaconv=22,
        soiASC=23,
        soiCarbon=24,
        soiClay =25,
        soiSand         =26,
        soiStructinteg  =27,
        soiKc           =28,
        soiHydroclass   =29,
        soiDispindex    =30,
        soiDrainageclass=31,
        soiRunOffPropen =32,
        soiBlank        =33,
        soiMacroporosity=34,
        soiSMfc         =35,
        soiSMwp         =36,
        soiSMmax        =37,
        /// <summary>
        /// The nutrient runoff keys are not one contiguous range: N to Na run from 38 to 44, but
        /// soiRunoffCl is 47, after soiGroup and soiPorosity. Code that loops over runoff keys by
        /// number must account for this.
        /// </summary>
        soiRunoffN = 38,
        soiRunoffP = 39,
        soiRunoffK = 40,
        soiRunoffS = 41,
        soiRunoffCa = 42,
        soiRunoffMg = 43,
        soiRunoffNa = 44,
        soiGroup = 45,
        soiPorosity = 46,
        soiRunoffCl = 47
    };
}
