/*
 * Declares integer keys for crop parameters and the units a crop's typical yield can be given in.
 */
using System.ComponentModel;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Values run without gaps from 2 to 44. No member is 0, so default(CropDataEnum) names no
    /// member.
    /// </summary>
    public enum CropDataEnum 
    {
        Crop_Typyld = 2,
        Crop_k_DM = 3,
        Crop_k_ME = 4,
        Crop_a_Harvest = 5,
        Crop_b_harvest = 6,
        Crop_Xo_Biomass = 7,
        Crop_b_Biomass = 8,
        Crop_Nconc_Roots = 9,
        Crop_Nconc_Stover = 10,
        Crop_Nconc_Tops = 11,
        Crop_p_Root = 12,
        Crop_Max_RDepth = 13,
        Crop_T_MaxRD = 14,
        Crop_T_Senescence = 15,
        Crop_T_Maturity = 16,
        Crop_Xo_Cover = 17,
        Crop_b_Cover = 18,
        Crop_a_Cover = 19,
        Crop_Nfixation = 20,
        Crop_dryfresh = 21,
        Crop_P_prod = 22,
        Crop_K_prod = 23,
        Crop_S_prod = 24,
        Crop_Ca_prod = 25,
        Crop_Mg_prod = 26,
        Crop_Na_prod = 27,
        Crop_Cl_prod = 28,
        Crop_P_res = 29,
        Crop_K_res = 30,
        Crop_S_res = 31,
        Crop_Ca_res = 32,
        Crop_Mg_res = 33,
        Crop_Na_res = 34,
        Crop_Cl_res = 35,
        Crop_typOlsenP = 36,
        Crop_typQTK = 37,
        Crop_typQTCa = 38,
        Crop_typQTmg = 39,
        Crop_AllowDefol = 40,
        Crop_CO2Spray = 41,
        Crop_SeedRate = 42,
        Crop_Category = 43,
        Crop_TypicalYieldUnits = 44,
    }

    /// <summary>
    /// Grain and Cob carry no Description attribute, so anything reading DescriptionAttribute gets
    /// nothing for them, while the other five supply display text.
    /// </summary>
    public enum CropTypicalYieldUnitsEnum
    {
        Grain = 0,
        [Description("fresh weight")]
        FreshWeight  = 1,
        [Description("seed weight")]
        SeedWeight = 2,
        Cob = 3,
        [Description("export fruit")]
        ExportFruit = 4,
        [Description("dry matter")]
        DryMatter = 5,
        [Description("dry weight")]
        DryWeight = 6,
        /// <summary>
        /// The only unit whose description is a per-area, per-year rate rather than a kind of
        /// weight.
        /// </summary>
        [Description("kg DM/ha/yr")]
        kgDMHaYr = 7
    }
}
