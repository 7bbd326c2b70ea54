/*
 * Prepares and runs the metabolic requirement calculation for every enterprise on the farm.
 * Average slope is set first from pastoral block areas, then every enterprise is cleared of
 * earlier calculated values. Only after that does each enterprise create its metabolic
 * requirements object and calculate it. Because all clearing comes before any calculation, a
 * calculation that writes into another enterprise, as the dairy replacement store increment does,
 * is never followed by a clear of that enterprise.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Schema;

namespace TalbeVio.Model
{
    class MetabolicRequirementsModel
    {
        public void Calculate(FarmManagement farmManager)
        {
            CalculateEnterpriseAverageSlope(farmManager);
            ClearMetabolicRequirements(farmManager);
            foreach (var enterprise in farmManager.Enterprises)
            {
                // Enterprises that return null are skipped.
                var met = enterprise.CreateMetabolicRequirements(farmManager);
                if (met != null)
                {
                    met.Calculate();
                }
            }
        }

        private void ClearMetabolicRequirements(FarmManagement farmManager)
        {
            foreach (var item in farmManager.Enterprises)
            {
                item.ClearAnyMetabolicCalculatedValues();
            }
        }

        /// <summary>
        /// Slope is the area-weighted topography plus one, rounded. 10 ha of topography 0 and 10 ha
        /// of topography 2 give (1x10 + 3x10) / 20 = 2; minus one gives 1, read as SlopeEnum value
        /// 1. A rounded value above 3 becomes Steephill, and an enterprise with no pastoral block
        /// becomes Flat.
        /// </summary>
        private void CalculateEnterpriseAverageSlope(FarmManagement farmManager)
        {
            var enterpriseAreas = farmManager.AnimalsOnBlock
                                            .Where(record => record.Block.TypeOfBlock == BlockTypeEnum.Pastoral)
                                            .GroupBy(record => record.Enterprise.Id)
                                            .Select(g => new { Id = g.Key, Slope = g.Sum(p => ((Int32)p.Block.Topography + 1) * p.Block.Area), Area = g.Sum(p => p.Block.Area) })
                                            .ToDictionary(key => key.Id);
            foreach (var enterprise in farmManager.Enterprises)
            {
                if (enterpriseAreas.ContainsKey(enterprise.Id))
                {
                    var asInt = (enterpriseAreas[enterprise.Id].Slope / enterpriseAreas[enterprise.Id].Area).Round();
                    if (asInt > 3)
                    {
                        enterprise.AverageSlope = SlopeEnum.Steephill;
                    }
                    else
                    {
                        asInt--;
                        // The clamp stops a negative value from reaching GetEnum.
                        if (asInt < 0)
                        {
                            asInt = 0;
                        }
                        enterprise.AverageSlope = Utils.GetEnum<SlopeEnum>(asInt);
                    }
                }
                else
                {
                    enterprise.AverageSlope = SlopeEnum.Flat;
                }
            }
        }
    }
}
