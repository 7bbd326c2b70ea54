/*
 * Rounds every nutrient value in the eight lines of a water and leaching budget entry (drainage,
 * dyke outwash, effluent to pond, leaching, runoff, septic tank, total, urine) before the entry is
 * formatted. The constructor registers FormatLine as the OnFormat callback of the generic
 * provider, and FormatLine changes the object's lines and returns the same object.
 */
using System;
using TalbeVio.Schema;
using TalbeVio.Nutrients;

namespace TalbeVio.Reports.Schema {
    class NutrientBudgetWaterLeachingProvider : GenericFormatProvider<NutrientBudgetWaterLeachingType> {
        readonly Int32 _nutrientRounding;
        readonly Int32 _acidityRounding;
        readonly Int32 _phosphorusRounding;

        /// <summary>
        /// Default rounding is 0 for most nutrients and 1 for both H and P.
        /// </summary>
        public NutrientBudgetWaterLeachingProvider()
            : this(0, 1, 1) {
        }

        public NutrientBudgetWaterLeachingProvider(Int32 nutrientRounding, Int32 acidityRounding, Int32 phosphorusRounding) {
            this._nutrientRounding = nutrientRounding;
            this._acidityRounding = acidityRounding;
            this._phosphorusRounding = phosphorusRounding;

            this.OnFormat = this.FormatLine;
        }

        NutrientBudgetWaterLeachingType FormatLine(NutrientBudgetWaterLeachingType obj) {
            Int32 rounding = 0;

            // Each nutrient picks its rounding by kind: P uses the phosphorus setting, H the
            // acidity setting, and every other nutrient the general one; with the defaults, an N
            // value rounds with 0 and a P value with 1.
            foreach (var nutrient in (NutrientEnum[])Enum.GetValues(typeof(NutrientEnum))) {
                if (nutrient == NutrientEnum.P) {
                    rounding = this._phosphorusRounding;
                } else if (nutrient == NutrientEnum.H) {
                    rounding = this._acidityRounding;
                } else {
                    rounding = this._nutrientRounding;
                }


                obj.Drainage.ListOfNutrients.Get(nutrient).Value = obj.Drainage.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.DykeOutWash.ListOfNutrients.Get(nutrient).Value = obj.DykeOutWash.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.EffluentToPond.ListOfNutrients.Get(nutrient).Value = obj.EffluentToPond.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.Leaching.ListOfNutrients.Get(nutrient).Value = obj.Leaching.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.RunOff.ListOfNutrients.Get(nutrient).Value = obj.RunOff.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.SepticTank.ListOfNutrients.Get(nutrient).Value = obj.SepticTank.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.Total.ListOfNutrients.Get(nutrient).Value = obj.Total.ListOfNutrients.Get(nutrient).Value.Round(rounding);

                obj.Urine.ListOfNutrients.Get(nutrient).Value = obj.Urine.ListOfNutrients.Get(nutrient).Value.Round(rounding);
            }

            return obj;
        }
    }
}
