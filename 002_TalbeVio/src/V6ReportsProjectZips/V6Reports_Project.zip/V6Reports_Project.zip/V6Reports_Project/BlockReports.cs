using TalbeVio.Generic;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Nutrient budget for crop blocks; only the atmospheric removal step is overridden.
    /// </summary>
    internal class CropNutrientBudget : BlockNutrientBudget
    {
        public CropNutrientBudget(BaseBlock block) : base(block)
        {
        }

        protected override void ApplyAtmosphericRemoved()
        {
            // Every atmospheric loss line is passed the shared Atmospheric.Total. A line added
            // here should pass it too.
            _budget.Report.NutrientsRemoved.Atmospheric.Denitrification.PlusEquals( Denitrification, _budget.Report.NutrientsRemoved.Atmospheric.Total );
            _budget.Report.NutrientsRemoved.Atmospheric.DenitrificationUrine.PlusEquals( UrineDenitrification, _budget.Report.NutrientsRemoved.Atmospheric.Total );
            _budget.Report.NutrientsRemoved.Atmospheric.FertiliserVolatisation.PlusEquals( AmmoniaVolatilisation, _budget.Report.NutrientsRemoved.Atmospheric.Total );
            _budget.Report.NutrientsRemoved.Atmospheric.VolatisationOther.PlusEquals( VolatisationOther, _budget.Report.NutrientsRemoved.Atmospheric.Total );
            _budget.Report.NutrientsRemoved.Atmospheric.VolatisationUrine.PlusEquals( UrineVolatisation, _budget.Report.NutrientsRemoved.Atmospheric.Total );
        }
    }

}
