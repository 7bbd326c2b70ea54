/*
 * Exposes one fruit crop's management rule and derives per-area yields and tree-growth figures
 * from it together with the crop's produce constants. Tree age against the produce's time to
 * maturity (TimeMat) selects the young-tree or mature-tree path. This choice scales prunings and
 * leaf drop by an age factor and makes frame gain ten times larger for young trees. The rule and
 * produce are fixed in the constructor, and every figure is read live from them.
 */
using TalbeVio.Schema;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    internal class ProduceManagement
    {
        private FruitCropManagementRuleType _management;
        private Produce _produce;

        public double PercentRejected { get { return _management.RejectPercentage; } }
        public int TreeAge { get { return _management.AgeOfTrees_yrs; } }
        //this is optional in the schema
        public UnderStoreyEnum UnderStorey { get { return !_management.UnderstoreySpecified ? UnderStoreyEnum.None : _management.Understorey; } }
        /// <summary>
        /// Reads the same flag as IsCultivatedAtEstablishment.
        /// </summary>
        public bool Cult_Est { get { return _management.IsCultivatedAtEstablishment; } }

        public double ProductYield { get { return _management.ProductYield; } }

        public PruningDisposalMethodEnum PruningDisposal { get { return _management.PruningDisposalMethod; } }

        public int AmmoniumSpray { get { return _management.NumberOfSpraysCAN; } }
        public int CalciumSpray { get { return _management.NumberOfSpraysCN; } }
        public int UreaSpray { get { return _management.NumberOfSpraysUrea; } }



        public bool IsCultivatedAtEstablishment { get { return _management.IsCultivatedAtEstablishment; } }

        public ProduceManagement(Produce produce, FruitCropManagementRuleType rule)
        {
            _produce = produce;
            _management = rule;
        }

        /// <summary>
        /// Adds the management inputs as report lines. Understorey is not among them.
        /// </summary>
        public void AddParameterReport(Reports.ParameterReportBuilder builder)
        {
            builder.CreateItem("Product yield", ProductYield);
            builder.CreateItem("Reject rate", "%", PercentRejected);
            builder.CreateItem("Age of current trees", "years", TreeAge);
            builder.CreateItem("Cultivated at establishment", IsCultivatedAtEstablishment);
            builder.CreateItem("Pruning disposal method", PruningDisposal);
            builder.CreateItem("Number of calcium ammonium nitrate sprays", AmmoniumSpray);
            builder.CreateItem("Number of calcium nitrate sprays", CalciumSpray);
            builder.CreateItem("Number of urea sprays", UreaSpray);
        }

        /// <summary>
        /// Because an unspecified understorey reads as None, it yields 0.3 here rather than the
        /// default exception.
        /// </summary>
        public double GetUnderStoreyImmobilisation()
        {
            //work out underscrub competition :)

            switch (UnderStorey)
            {
                case UnderStoreyEnum.Fullpasture:
                    return 1.0;
                case UnderStoreyEnum.Mixed:
                    return 0.75;
                case UnderStoreyEnum.None:
                    return 0.3;
                default:
                    throw new TalbeVioInvalidDataException(string.Format("Unrecognised understorey {0}", UnderStorey));
            }


        }

        public double GetPruningYield()
        {
            return _produce.Prunings * GetTreeAgeFactor();
        }

        public double GetLeafDroppage()
        {
            return _produce.Leafdrop * GetTreeAgeFactor();
        }

        /// <summary>
        /// Grosses the yield up for rejects, then divides by area. For example, yield 1000, weight
        /// per unit 0.1, DM content 0.2, 20% rejected and area 2 give 1000×0.1×0.2×(100/80)/2 =
        /// 12.5. PercentRejected must stay below 100 and area must be non-zero.
        /// </summary>
        public double GetProductYield(double area)
        {
            //Adjustments for wastage: sheds and rejects in pastoral_upd_horticulture_prod
            return (((ProductYield * _produce.WgtPerUnit) * _produce.DMcontent) * (100.0 / (100.0 - PercentRejected))) / area;
        }

        /// <summary>
        /// For example, Framesize 10 and TimeMat 5 give 2 for a young tree and 0.2 for a mature
        /// one.
        /// </summary>
        public double GetFrameGain()
        {
            if (IsYoungTree())
            {
                return _produce.Framesize * (1.0 / _produce.TimeMat);
            }
            else
            {
                return (_produce.Framesize * (1.0 / _produce.TimeMat)) * 0.1;
            }
        }

        /// <summary>
        /// Mature trees get a factor of 1. Young trees get TreeAge divided by TimeMat, which rises
        /// toward 1 as the trees age.
        /// </summary>
        private double GetTreeAgeFactor()
        {
            if (IsYoungTree())
            {
                return TreeAge / _produce.TimeMat;
            }

            return 1.0;
        }

        private bool IsYoungTree()
        {
            // A tree whose age equals TimeMat already counts as mature.
            return TreeAge < _produce.TimeMat;
        }
    }

}
