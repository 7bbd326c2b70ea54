using TalbeVio.Farm.Effluent;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Structures
{
    internal class StockPad : PhysicalStructure 

    {
        /// <summary>
        /// Each table holds eight per-nutrient percentages indexed by NutrientEnum; the inert and
        /// C-rich solid tables currently hold identical values.
        /// </summary>
        static CompositeNutrient _storageSolidInert = CompositeNutrient.Create(new double[] { 30, 80, 10, 50, 95, 85, 35, 62 });
        static CompositeNutrient _storageSolidCrich = CompositeNutrient.Create(new double[] { 30, 80, 10, 50, 95, 85, 35, 62 });
        static CompositeNutrient _storageLiquidCrich = CompositeNutrient.Create(new double[] { 18, 0.2, 40, 15, 0, 0, 45, 14 });

        EffluentDistribution _effluent;

        /// <summary>
        /// Created lazily on first access, so callers never see null.
        /// </summary>
        public EffluentDistribution Effluent
        {
            get
            {
                if (_effluent == null)
                {
                    _effluent = new EffluentDistribution();
                }

                return _effluent;
            }
        }

        public int ID { get; private set; }

        protected double Solid { get; set; }
        protected double Liquid{ get; set; }

        protected StockPad(int id)
        {
            ID = id;
        }

        protected double GetStorageSolidInert(NutrientEnum nutrient)
        {
            return _storageSolidInert[nutrient].Value;
        }
        protected double GetStorageSolidCrich(NutrientEnum nutrient)
        {
            return _storageSolidCrich[nutrient].Value;
        }
        protected double GetStorageLiquidCrich(NutrientEnum nutrient)
        {
            return _storageLiquidCrich[nutrient].Value;
        }

        /// <summary>
        /// Splits the bedding load into Solid and Liquid for one nutrient and returns what neither
        /// captures. On a surface other than CRICH the inert solid table is used, liquid takes
        /// everything else plus leached, and the remainder is always 0. On CRICH, e.g. beddingRate
        /// 100 with table values 30 and 18 gives Solid 30, Liquid 18, remainder 52.
        /// </summary>
        protected double CalculateSolidLiquidFromSurfaceAndGetLeftOver(StandOffSurfaceEnum surface, NutrientEnum nutrient,
                                                                       double beddingRate, double leached)
        {
            double remainder = 0;
            if (surface != StandOffSurfaceEnum.Carbonrichsawdustbarkwoodchips)
            {
                Solid = beddingRate * GetStorageSolidInert(nutrient) / 100;
                Liquid = beddingRate - Solid + leached;
            }
            else
            {
                Solid = beddingRate * GetStorageSolidCrich(nutrient) / 100;
                Liquid = beddingRate * GetStorageLiquidCrich(nutrient) / 100;
                remainder = beddingRate - Liquid - Solid;
            }
            return remainder;
        }
    }
}
