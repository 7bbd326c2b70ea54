/*
 * Shared base for fertiliser models, holding the block area and the product's nutrient content.
 * Static helpers handle phosphorus runoff loss, unit conversion to kg/ha and product acidity.
 * Subclasses supply an ID and a parameter report section.
 */
using System.Linq;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    abstract class FertiliserModel
    {
        /// <summary>
        /// Starts as an empty composite. Subclasses can replace it through the protected setter.
        /// </summary>
        CompositeNutrient _nutrients = new CompositeNutrient();

        protected FertiliserModel(double area)
        {
            Area = area;
        }

        public abstract int ID { get; }

        public CompositeNutrient Nutrients
        {
            get
            {
                return _nutrients;
            }
            protected set
            {
                _nutrients = value;
            }
        }

        protected double Area { get; private set; }

        /// <summary>
        /// Sums monthly phosphorus loss from soluble and RPR P. Months where both are zero are
        /// skipped. If any month has border dyke irrigation, soluble loss is scaled by runoff
        /// propensity and surplus rain (divided by 12 in dyke months and by 50 in others) or taken
        /// at 30 percent of the balance factor in high-risk months, then capped at 80 percent of
        /// soluble. Without border dykes, RPR adds 1 percent and soluble adds 30 percent (high
        /// risk) or 10 percent of the factor, with no cap.
        /// </summary>
        public static double CalculatePhosphorusLoss(MonthDataDouble soluble, MonthDataDouble rpr, MonthData<bool> borderDykePerMonth, MonthData<bool> highRiskMonth, double runOffPropensity, double surplusRain, double slopeFactor, double dissolvedP)
        {
            // For example, runoff 1, slope 2 and dissolvedP 10 give 1 * 2 * 10 / 5 = 4.
            double positiveOrNegative_P_Balance = runOffPropensity * slopeFactor * dissolvedP / 5;
            double sum = 0;
            double Ploss = 0;
            bool borderDykeExists = borderDykePerMonth.Any(p => p.Value == true);
            foreach (var monthEnum in MonthEnumEnumerator.GetValues())
            {
                if ((soluble[monthEnum] + rpr[monthEnum]) != 0)
                {
                    if (borderDykeExists)
                    {
                        if (borderDykePerMonth[monthEnum])
                        {
                            // For example, soluble 12 with runoff 1 and surplus rain 2 gives 12 /
                            // 12 * 1 * 2 = 2. This is under the 9.6 cap.
                            Ploss = soluble[monthEnum] / 12 * runOffPropensity * surplusRain;
                        }
                        else if (highRiskMonth[monthEnum])
                        {
                            Ploss = soluble[monthEnum] * 0.30 * positiveOrNegative_P_Balance;                         
                        }
                        else
                        {
                            Ploss = soluble[monthEnum] / 50 * runOffPropensity * surplusRain;
                        }

                        if (Ploss > 0.80 * soluble[monthEnum])
                        {
                            Ploss = 0.80 * soluble[monthEnum];
                        }

                        // When one hundredth of the balance factor exceeds 0.8, the RPR share is fixed
                        // at 80 percent instead of 1 percent of the factor.
                        if (positiveOrNegative_P_Balance * 0.01 > 0.80) 
                        {
                            sum = sum + Ploss + rpr[monthEnum] * 0.8;
                        }
                        else
                        {
                            sum = sum + Ploss + rpr[monthEnum] * 0.01 * positiveOrNegative_P_Balance;
                        }
                    }
                    else
                    {
                        // With factor 4, rpr 5 and high-risk soluble 10, this month adds 5 * 0.01
                        // * 4 + 10 * 0.3 * 4 = 12.2.
                        sum = sum + rpr[monthEnum] * 0.01 * positiveOrNegative_P_Balance;

                        if (highRiskMonth[monthEnum])
                        {
                            sum = sum + soluble[monthEnum] * 0.30 * positiveOrNegative_P_Balance;
                        }
                        else
                        {
                            sum = sum + soluble[monthEnum] * 0.10 * positiveOrNegative_P_Balance;
                        }
                    }
                }
            }
            return sum;
        }

        public static double GetKgPerHaFactor(double area, FertiliserUnitsEnum unit)
        {
            return LimeType.GetKgPerHaFactor(area, unit);
        }

        /// <summary>
        /// kg are divided by area, and tonnes are multiplied by 1000 and then divided by area. Any
        /// other unit is returned unchanged. For example, 2 tonnes over 4 ha gives 500 kg/ha.
        /// </summary>
        public static double ConvertKgPerHa(double limeRate, double area, FertiliserUnitsEnum unit)
        {
            if (unit == FertiliserUnitsEnum.kg)
            {
                return limeRate / area;
            }
            if (unit == FertiliserUnitsEnum.tonnes)
            {
                return (limeRate * 1000) / area;
            }
            return limeRate;
        }

        public static double GetProductAcidity(NutrientProductTypeNutrientAnalysisPAnalysis pAnalysis)
        {
            // A linear weighting, for example DAP 10 and rock 5 give -0.32 + -0.32 = -0.64.
            return pAnalysis.P_DAP_Conc * (-0.032) +
                pAnalysis.P_Rock_Conc * (-0.064);
        }

        public abstract TalbeVio.Reports.ParametersSectionReportType CreateParameterReport(string additionalInfo);
    }
}
