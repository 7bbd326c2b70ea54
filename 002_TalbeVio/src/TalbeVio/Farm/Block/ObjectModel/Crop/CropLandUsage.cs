using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// One month of crop land state. Copy carries state forward month to month, and Reset clears
    /// the nutrient residuals.
    /// </summary>
    internal class CropLandUsage
    {
        #region fields
        private EnterpriseOnBlockManagement                         _grazing;
        private CompositeNutrient                                   _residualRootNutrients   = new CompositeNutrient();
        private CompositeNutrient                                   _residualStoverNutrients = new CompositeNutrient();
        public CropDetailMonthType                                  CropDetail               = new CropDetailMonthType();
        #endregion

        #region properties
        public EnterpriseOnBlockManagement EnterprisesGrazing
        {
            get
            {
                // Created lazily so callers never see null, but Copy shares the same instance
                // between records.
                return _grazing ?? (_grazing = new EnterpriseOnBlockManagement());
            }
            set { _grazing = value; }
        }
        // the residual nutrients for the month in the  crop roots
        public CompositeNutrient ResidualRootNutrients
        {
            get { return _residualRootNutrients; }
        }
        public CompositeNutrient ResidualStoverNutrients
        {
            get { return _residualStoverNutrients; }
        }
        //  the kostover for this month for the current crop
        public double KoStover { get; set; }

        //  the koroot for this month for the current crop
        public double KoRoots { get; set; }

        // when true all crop calculations will be ignored and 
        // substitutes will be used from the prior use land data (graze, cutting, etc.)
        public bool IsDefinedForPriorUsage { get; set; }

        // the proportion of total uptake for this month this is used to 
        // Calculated leaching/denitrificiation for this month
        public double ProportionOfTotalUptake { get; set; }
        public bool HarvestOccured { get; set; }

        // the number of months after the crop was sown (-1) long term crop
        public int MonthsAfterCropSowen { get; set; }

        // the number of months after the crop was cultivated this is animportant 
        // effect for the initial mineralisation of nitrogen and soil cover factor
        public int MonthsAfterCropCultivation { get; set; }

        // the current crop
        public CropSeqNumEnum CropUsed { get; set; }
        public bool IsFarmAnimalGrazed { get; set; }
        public bool IsCropGrazed()
        {
            return CropUsed == CropSeqNumEnum.Grazedpasture || 
                   CropUsed == CropSeqNumEnum.Fallow;
        }

        // the cultivation type
        public TillagesEnum CultivationPractice { get; set; }

        // the effect of cultivation or ground disturbance for the current period
        // this will be negative and proprotional to the afterCultivationMonth
        public double EffectOfCultivation { get; set; }

        // this can effectively stop nitrogen uptake even though the crop is growing so we can output Potential available TN in crops
        public bool NoUptake { get; set; }

        // an indicator of crop growth state
        public double ThermalTime { get; set; }

        // used to determine crop states
        public bool IsFinalDefoliation { get; set; }

        // the thermal time since defolliation as used to calculated defolliation multiplier
        public double DefoliationThermalTime { get; set; }

        // the proportion of crop left after the defolliation as used in the defolliation multiplier
        public double DefoliationProportionLeft { get; set; }

        public double PotentialAvailableWaterInRoots { get; set; }

        public MonthEnum Month { get; set; }

        public int Year { get; set; }

        public int Index { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// With direct set to false, the month counters advance by one, so the new record is the
        /// month after the source. The sowing months are copied only when positive, and otherwise
        /// the current value is kept.
        /// </summary>
        public void Copy(CropLandUsage record, bool direct)
        {
            CropUsed               = record.CropUsed;
            IsFarmAnimalGrazed     = record.IsFarmAnimalGrazed;
            // The reference is shared rather than cloned, so a change through one record is seen
            // by both.
            EnterprisesGrazing   = record.EnterprisesGrazing;
            CultivationPractice    = record.CultivationPractice;
            NoUptake               = record.NoUptake;
            MonthsAfterCropCultivation = direct ? record.MonthsAfterCropCultivation : record.MonthsAfterCropCultivation + 1;
            if (record.MonthsAfterCropSowen > 0)
                MonthsAfterCropSowen = direct ? record.MonthsAfterCropSowen : record.MonthsAfterCropSowen + 1;
        }
        public void Copy(CropLandUsage record)
        {
            Copy(record, false);
        }

        public void CalculateThermalTime(double temperature, CropLandUsage previousUsage)
        {
            var option = CropDetail.ManagementOption;
            if (MonthsAfterCropSowen > 0)
            {
                // Fodder, forage, fallow and similar uses never accumulate thermal time, so they
                // stay at 0.
                if (new[] { CropSeqNumEnum.Grazedpasture,        CropSeqNumEnum.Nocropuptake,
                            CropSeqNumEnum.Bareground,      CropSeqNumEnum.Grazed,
                            CropSeqNumEnum.Cultivatedfallow,                    CropSeqNumEnum.Fallow,
                            CropSeqNumEnum.Fallow,     CropSeqNumEnum.Cultivatedfallow,
                            CropSeqNumEnum.Fallow}.Contains(CropUsed))
                    ThermalTime = 0;
                else if (option == CropManagementEnum.Defoliation)
                    ThermalTime = temperature;
                else
                    ThermalTime = previousUsage.ThermalTime + temperature;
            }
            else
                ThermalTime = 0;
        }
        public void Reset()
        {
            _residualRootNutrients = new CompositeNutrient();
            _residualStoverNutrients = new CompositeNutrient();
            KoStover = 0;
            KoRoots = 0;
        }
        #endregion
    }
}
