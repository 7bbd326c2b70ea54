using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Carries enterprise and animal inputs for the metabolic model; the monthly series start at
    /// zero for every month.
    /// </summary>
    class MetabolicInputParameters
    {

        LivestockEnterprise _enterprise;
        public LivestockEnterprise Enterprise { get { return _enterprise; } }


        public double AnnualMilkYield;
        public int Breed;
        public double Cmilkfat;
        public double Cmilkprotein;
        public double CurrentWeight;
        public double HerdWeight;
        public bool GestatingFemale;
        public bool LactatingFemale;
        public double Hkm;
        public bool IncludeLWG;
        public bool Male;
        public int LactationLength;
        public double MatureWeight;
        public int Meanbirthday;
        public int MeanWeaningDay;
        public bool MixedAge;
        public bool MixedSex;
        public OnceADayMilkingEnum OnceADayMilking;
        public double PercentageBorn;
        public SlopeEnum Slope;
        public double SRW;
        public int StartAgeMonthIn;
        public MonthEnum StartMonthIn;
        public double Vkm;
        public double WeaningWeight;
        public double YearlyWoolGrowth;


        public MonthDataDouble DietME = new MonthDataDouble(0);
        public MonthDataDouble LiveWeightChange = new MonthDataDouble(0);
        public MonthDataDouble ProportionOnPads = new MonthDataDouble(0);
        
        /// <summary>
        /// The enterprise is fixed at construction and exposed read-only.
        /// </summary>
        public MetabolicInputParameters(LivestockEnterprise enterprise)
        {
            _enterprise = enterprise;
        }

    }
}
