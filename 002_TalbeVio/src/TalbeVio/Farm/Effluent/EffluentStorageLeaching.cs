/*
 * Works out nutrient losses from stored solid effluent stacks and records them on the livestock
 * enterprise. GetStackLossAndAddNitrogenLossFactors is the entry point. It computes leaching for
 * open stacks and adds it to the enterprise's storage leaching totals. For nitrogen it also
 * subtracts ammonia, denitrification and nitrous oxide losses, which GetNitrogenStackLoss logs as
 * atmospheric losses. Each call adds to the enterprise totals, so repeat calls for the same stack
 * count its losses again.
 */
using System;
using TalbeVio.Enterprise;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Effluent
{
    internal class EffluentStorageLeaching
    {
        public EffluentStorageLeaching(LivestockEnterprise enterprise)
        {
            _enterprise = enterprise;
        }

        LivestockEnterprise _enterprise;
        /// <summary>
        /// Yearly leaching rates in percent, one per nutrient, shared by all instances.
        /// </summary>
        static CompositeNutrient _storageLeaching = CompositeNutrient.Create(5,0,10,5,0,0,10,13);

        public double GetStorageLeaching(NutrientEnum nutrient)
        {
            return _storageLeaching[nutrient].Value;
        }

 
        public double GetLeachingLoss(NutrientEnum nutrient, StackStorageMethodEnum stackStorageMethod,  int timeStorage,  double solid)
        {
            double val = 0;

            if (timeStorage > 0)
            {
                double  nutrientRate = GetStorageLeaching(nutrient);
                if (stackStorageMethod == StackStorageMethodEnum.Open)
                {
                    // Only open stacks leach. For example, 200 of solid at a 10% rate stored for 6
                    // gives 200 × 10 / 100 × 6 / 12 = 10. Zero storage time returns zero.
                    val = solid * nutrientRate / 100 * timeStorage / 12;
                }
            }

            return val;
        }

        public double GetNitrogenStackLoss(int timeStorage, double solid)
        {


            double NH3EV = GetNitrogenVolatisationStackLoss(timeStorage,  solid);

            double N2EDEN = GetNitrogenDentrificationStackLoss(timeStorage,  solid);

            double N2EOEN = GetNitrogenNitrateOxideStackLoss(timeStorage,  solid);

            EffluentAtmosphericLoss items = _enterprise.GetEffluentNitrogenAtmosphericLosses();

            // The three values logged are ammonia, the sum of denitrification and nitrous oxide,
            // and nitrous oxide alone.
            items.AddValue(NitrogenLossAtmosphericStructureEnum.Lstack, new[] { NH3EV, N2EDEN + N2EOEN, N2EOEN });

            return solid - NH3EV - N2EDEN - N2EOEN;
        }




        public double GetStackLossAndAddNitrogenLossFactors(NutrientEnum nutrient, int timeStorage, StackStorageMethodEnum stackStorageMethod , double solid)
        {
            double stackLosses = 0;
            if (timeStorage > 0)
            {
                // Leaching and the gaseous losses are both taken from the incoming solid and then
                // both subtracted, so neither reduces the base of the other.
                stackLosses = GetLeachingLoss(nutrient, stackStorageMethod, timeStorage, solid);

                CompositeNutrient stackLeachLoss = _enterprise.NutrientLossesBySource.GetNutrients(
                    SourceLossEnum.Storage, ProcessLossEnum.Leaching);

                stackLeachLoss[nutrient].Value += stackLosses;

                if (nutrient == NutrientEnum.N)
                {
                    solid = GetNitrogenStackLoss(timeStorage, solid);
                }

                solid -= stackLosses;
            }

            return solid;
        }

        private double GetNitrogenVolatisationStackLoss(int timeInStorage, double solid)
        {
            // Ammonia loss grows in steps: with a time of 6 and 100 of solid, 15 + 9 + 4.5 + 0.03
            // × 3 / 9 × 100 = 29.5.
            double NH3EV = 0.15 * solid;

            if (timeInStorage > 1)
                NH3EV += 0.09 * solid;

            if (timeInStorage > 2)
                NH3EV += 0.045 * solid;

            if (timeInStorage > 3)
                NH3EV += 0.03 * (timeInStorage - 3) / 9 * solid;

            return NH3EV;
        }

        private double GetNitrogenDentrificationStackLoss(int timeInStorage, double solid)
        {
            // With a time of 6 and 100 of solid: 0.333 + 0.333 + 0.09 × 5 / 11 × 100 ≈ 4.76. Each
            // step is capped by its Math.Min.
            double N2EDEN = 0.003333333333333333 * solid;

            if (timeInStorage > 1)
                N2EDEN += 0.003333333333333333 * Math.Min(2, timeInStorage - 1) / 2 * solid;

            if (timeInStorage > 3)
                N2EDEN += 0.09 * Math.Min(11, timeInStorage - 1) / 11 * solid;

            if (timeInStorage > 12)
                N2EDEN += 0.05 * Math.Min(12, timeInStorage - 12) / 12 * solid;

            if (timeInStorage > 24)
                N2EDEN += 0.01 * Math.Min(12, timeInStorage - 24) / 12 * solid;

            return N2EDEN;
        }

        private double GetNitrogenNitrateOxideStackLoss(int timeInStorage, double solid)
        {
            // Each step is one tenth of the matching denitrification step, except the last, which
            // is one hundredth.
            double N2EOEN = 0.0003333333333333333 * solid;

            if (timeInStorage > 1)
                N2EOEN += 0.0003333333333333333 * Math.Min(2, timeInStorage - 1) / 2 * solid;

            if (timeInStorage > 3)
                N2EOEN += 0.009000000000000001 * Math.Min(11, timeInStorage - 1) / 11 * solid;

            if (timeInStorage > 12)
                N2EOEN += 0.005 * Math.Min(12, timeInStorage - 12) / 12 * solid;

            if (timeInStorage > 24)
                N2EOEN += 0.0001 * Math.Min(12, timeInStorage - 24) / 12 * solid;

            return N2EOEN;
        }


    }
}
