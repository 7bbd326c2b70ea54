/*
 * Holds how a farm's effluent nutrients are split among liquids, separated solids, pond sludge and
 * amounts sprayed on blocks, with monthly series for liquids and sprayed nitrogen. Each composite
 * total is obtained by passing its backing field by ref to CompositeNutrient.InstanceOf. The two
 * monthly series are created on first read and then reused. GetSeperatedSolidRatio exposes a fixed
 * per-nutrient ratio table shared by all instances.
 */
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;

namespace TalbeVio.Farm.Effluent
{
    internal class EffluentDistribution 
    {
        
        private CompositeNutrient _liquids;
        private CompositeNutrient _solids;
        private MonthDataNutrient _liquidsMonthly;
        private CompositeNutrient _pondSlude;
        private CompositeNutrient _sprayed;
        private MonthDataDouble _sprayedMonthly;

        /// <summary>
        /// Values follow the nutrient order labelled beside them and are looked up by NutrientEnum
        /// in GetSeperatedSolidRatio.
        /// </summary>
        private static CompositeNutrient _seperatedSolidRatio = 
            CompositeNutrient.Create(new[]{ .30     //Nitrogen
                                          , .95     //Phosphorus
                                          , .1      //Potassium
                                          , .5      //Sulphur
                                          , .95     //Calcium
                                          , .85     //Magnesium
                                          , .35     //Sodium
                                          , .63 }); //Iron


        public CompositeNutrient Liquids
        {
            get { return CompositeNutrient.InstanceOf(ref _liquids); }
        }
        public CompositeNutrient Solids
        {
            get { return CompositeNutrient.InstanceOf(ref _solids); }
        }


        public MonthDataNutrient LiquidsOverMonth
        {
            get 
            { 
                if (_liquidsMonthly == null)
                {
                    _liquidsMonthly = new MonthDataNutrient(); 
                }
                return _liquidsMonthly; 
            }
        }
        public CompositeNutrient PondSludge
        {
            get { return CompositeNutrient.InstanceOf(ref _pondSlude); }
        }
        public CompositeNutrient SprayedOnBlocks
        {
            get { return CompositeNutrient.InstanceOf(ref _sprayed); }
        }
        public MonthDataDouble SprayedNitrogenOverMonth
        {
            get 
            {
                if (_sprayedMonthly == null)
                {
                    _sprayedMonthly = new MonthDataDouble();
                }
                return _sprayedMonthly; 
            }
        }

        public double GetSeperatedSolidRatio(NutrientEnum nutrient)
        {
            return _seperatedSolidRatio[nutrient].Value;
        }
    }
}
