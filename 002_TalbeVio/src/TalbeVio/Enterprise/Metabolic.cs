/*
 * Estimates the monthly metabolisable energy (ME) need of an average animal in a livestock group.
 * It splits that need into maintenance, movement, activity, chewing, pregnancy, lactation, wool
 * and gain. Calculate walks the months from the start month, working out each month's age and
 * lactation day, and hands each month to MonthlyCalculations. MonthlyCalculations runs
 * DailyCalculations over the month's days to total net energy in a DailyResultArgs, then turns
 * those totals into ME using diet-based efficiencies. When females are lactating, a second daily
 * pass over the lactation-day range fills the pre-weaning and milk figures. Species-specific
 * pieces come from abstract and virtual members, and _dayLactation is state carried from month to
 * month and changed by the daily loop.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Subclasses supply birth parameters, milk yield, monthly live weight, pregnancy net energy
    /// and milk net energy. Results are read from the public MonthDataDouble fields after Calculate
    /// returns.
    /// </summary>
    internal abstract class Metabolic
    {
    
        /// <summary>
        /// Terrain multiplier on movement energy, used in the td term of MonthlyCalculations. A new
        /// dictionary is built on every access. A Slope value that is not one of these four keys
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        protected Dictionary<SlopeEnum, double> SlopeMoveFactor
        {
            get
            {
                return new Dictionary<SlopeEnum, double>()
                               {
                                   { SlopeEnum.Flat, 1},
                                   { SlopeEnum.Rolling, 1.5},
                                   { SlopeEnum.Easyhill, 1.7 },
                                   { SlopeEnum.Steephill, 2}
                               };
            }
        }

        #region constants
        private const float LiveCarcassRatio = 1.5f;
        #endregion

        #region fields
        /// <summary>
        /// Current day of lactation of the average female, where 0 means not lactating. Calculate
        /// sets it for each month, DetermineDayLactation advances it day by day, and
        /// MonthlyCalculations reads it after the daily loop to bound the pre-weaning range.
        /// </summary>
        private int _dayLactation;
        #endregion

        #region properties
        /// <summary>
        /// Holds all inputs, including the per-month diet ME, live weight change and proportion of
        /// time on pads.
        /// </summary>
        protected MetabolicInputParameters Parameters { get; set; }
        protected virtual bool IsDairy { get { return false; } }
        /// <summary>
        /// Efficiency divisor for pregnancy; GetMetabolicEnergyDuringPregnancy divides pregnancy
        /// net energy by it.
        /// </summary>
        protected double Kpreg { get { return 0.133; } }
        protected double RC { get { return 1; } }

        protected bool ProducesMilk { get; set; }
        /// <summary>
        /// Multiplier applied only to the pre-weaning movement term; the default of 1.0 leaves that
        /// term unchanged.
        /// </summary>
        protected double TSR { get; set; }
        /// <summary>
        /// Day within gestation, where 0 means not pregnant. It is set at the start of
        /// DailyCalculations and incremented each simulated day.
        /// </summary>
        protected int DayConception { get; set; }
        protected int DayAge { get; set; }
        protected int WeaningAge { get; set; }
        protected double WeaningWeight { get; set; }
        /// <summary>
        /// Lactation efficiency, set from the month's diet ME before each daily loop. It divides
        /// lactation net energy to give lactation ME.
        /// </summary>
        protected double KL { get; set; }
        /// <summary>
        /// Upper term of the logistic growth-energy curve in DailyCalculations. For animals near
        /// mature size, airg tends to 6.7 + KlBreedWeight, which is 27.0 with the default.
        /// </summary>
        protected double KlBreedWeight { get; set; }
        /// <summary>
        /// Multiplier on basal maintenance net energy in DailyCalculations.
        /// </summary>
        protected double SpeciesMaint { get; set; }
        protected int GestationLength { get; set; }
        protected int MonthsUntilMaturity { get; set; }
        protected int AverageMixedAgeOfFlock { get; set; }
        /// <summary>
        /// Ages in days below which DailyCalculations switches off lactation and gestation,
        /// whatever the input flags say.
        /// </summary>
        protected int MinimumLactatingAge { get; set; }
        protected int MinimumGestationAge { get; set; }
        /// <summary>
        /// Supplies pasture mass by slope for the movement term.
        /// </summary>
        public LivestockEnterprise Enterprise
        {
            get
            {
                return Parameters.Enterprise;
            }
        }
        #endregion

        #region 'out' properties
        /// <summary>
        /// Per-month results, reset or overwritten for each month MonthlyCalculations visits.
        /// MEmonth is the daily total times days; the Monthly* fields are its parts; MEprewean,
        /// MEmilk and MEyoung hold the young-animal figures.
        /// </summary>
        public MonthDataDouble MEmilk = new MonthDataDouble(0);
        public MonthDataDouble MEmonth = new MonthDataDouble(0);
        public MonthDataDouble MEprewean = new MonthDataDouble(0);
        public MonthDataDouble MEyoung = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEactivity = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEbasal = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEchew = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEgain = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMElactation = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEmove = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEpregnancy = new MonthDataDouble(0);
        public MonthDataDouble MonthlyMEwool = new MonthDataDouble(0);
        public MonthDataDouble PropIntakeWhileLactating = new MonthDataDouble(0);

        #endregion

        #region constructors
        /// <summary>
        /// The weaning age computed here is negative when weaning falls after the year end;
        /// Calculate wraps it before use.
        /// </summary>
        protected Metabolic(MetabolicInputParameters inParams)
        {    
            Parameters = inParams;
            WeaningAge = Parameters.MeanWeaningDay - Parameters.Meanbirthday;
            KlBreedWeight = 20.3;
            SpeciesMaint = 1.4;
            TSR = 1.0;
            MonthsUntilMaturity = 60;
            AverageMixedAgeOfFlock = 48;
            MinimumLactatingAge = 670;
            MinimumGestationAge = 385;
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Thin wrappers over LivestockEnterpriseType. MonthlyCalculations uses the
        /// ME-to-digestibility direction to scale the chewing term.
        /// </summary>
        public static double ConvertMEToDigestability(double metabolicEnergy)
        {
            return LivestockEnterpriseType.ConvertMEToDigestability(metabolicEnergy);
        }

        public static double ConvertDigestabilityToME(double digestability)
        {
            return LivestockEnterpriseType.ConvertDigestabilityToME(digestability);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Call this after construction and before reading the output fields; each call overwrites
        /// the months it visits. The running weight srw starts at CurrentWeight and grows by each
        /// month's LiveWeightChange, so month order matters.
        /// </summary>
        public void Calculate()
        {
            WeaningWeight = Parameters.WeaningWeight;

            //Parameter values
            BirthParameters birthParams = CalculateBirthParameters(Parameters.SRW);

            //Determine performance for the period examined
            double srw = Parameters.CurrentWeight;
            // Mixed-age groups are treated as 48 months old. Otherwise, a start age of zero or
            // less is taken as mature at 60 months.
            int startAgeMonth = Parameters.StartAgeMonthIn;
            MonthEnum monthStart = Parameters.StartMonthIn;

            if (Parameters.MixedAge == true)
                startAgeMonth = AverageMixedAgeOfFlock; // 48
            else
                if (startAgeMonth <= 0)
                    startAgeMonth = MonthsUntilMaturity;

            // An undefined start month falls back to July.
            if (monthStart == MonthEnum.Undefined)
                monthStart = MonthEnum.July;

            if (IsDairy == false)
            //For non-dairy sheep farms use weaning age
                WeaningAge = Parameters.MeanWeaningDay - Parameters.Meanbirthday;
            // A negative weaning age means weaning falls after the year wraps. For example,
            // birthday day 300 and weaning day 30 give 365 − 300 + 30 = 95 days when DaysInYear is
            // 365.
            if (WeaningAge < 0)
                WeaningAge = DataConstants.DaysInYear - Parameters.Meanbirthday + Parameters.MeanWeaningDay;

            // calc me in each month
            foreach (var month in MonthEnumEnumerator.GetInRange(monthStart))
            {
                // calculate day lactation now for dairy, rest of calc done in DailyCalculations
                // which is to be called below in MonthlyCalculations;
                if (Parameters.Meanbirthday < DataConstants.MonthStartDays[month])
                    _dayLactation = DataConstants.MonthStartDays[month] - Parameters.Meanbirthday + 1;
                else
                    _dayLactation = DataConstants.DaysInYear - Parameters.Meanbirthday + DataConstants.MonthStartDays[month] + 1;

                // _dayLactation is the number of days from the mean birthday to the month's first
                // day, plus one, wrapping across the year end. For example, birthday day 250 and
                // month start day 274 give 25. Past the lactation length it resets to 0, meaning
                // not lactating.
                if (_dayLactation > Parameters.LactationLength)
                    _dayLactation = 0;
                // Month age counts months elapsed since the start month and wraps when the loop
                // passes the year end; the start month itself gets startAgeMonth.
                double monthAge = 0;
                if (month >= monthStart)
                    monthAge = startAgeMonth + (month - monthStart);
                else
                    monthAge = startAgeMonth + (CalendarHelper.MONTHS_IN_YEAR - (int)monthStart) + (int)month;

                // Converts months to days and rounds. For example, 48 months gives 48 × 365 / 12 =
                // 1460 days with a 365-day year.
                double startDayAge = (monthAge * DataConstants.DaysInYear) / CalendarHelper.MONTHS_IN_YEAR;
                DayAge = startDayAge.Round();

                MonthlyCalculations(month, DayAge, srw, birthParams);
                // When there is no pre-weaning ME but a subclass's GetMetabolicMilk set milk ME,
                // that milk energy is removed from the month total, floored at 0.
                if ((MEprewean[month] == 0) && (MEmilk[month] > 0))
                {
                    MEmonth[month] = MEmonth[month] - MEmilk[month];
                    if (MEmonth[month] < 0)
                        MEmonth[month] = 0;
                }
                // Carries the weight forward so the next month starts from this month's end
                // weight.
                srw += Parameters.LiveWeightChange[month];
            }

        }

        #endregion

        #region metabolic model specific, abstract methods 

        protected abstract BirthParameters CalculateBirthParameters(double srw);
        protected abstract double CalculateMilkYield(int dayLactation, int lactlen, SlopeEnum slope, double mle, double bfm);
        protected abstract void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation, ref double lwt,
            ref double meanlwt, ref double dailyLwtChange);
        protected abstract double CalculatePregnancyNE(double ra, double srw, int gestationLength,
            BirthParameters birthParams);
        protected abstract double GetnEMilk();

        #endregion

        #region metabolic model specific, virtual methods 

        /// <summary>
        /// Base defaults for subclass hooks: once-a-day milking, velvet, wool and milk ME add
        /// nothing, and the annual milk yield passes through unchanged.
        /// </summary>
        protected virtual double GetOnceADayMilkingFactor(OnceADayMilkingEnum onceMilk, int daysLactating, int lactationLength)
        {
            return 0;
        }

        protected virtual double GetAnnualMilkYield(double defaultMilkYield)
        {
            return defaultMilkYield;
        }

        protected virtual double GetVelvetProductionMetabolicEnergy(int startDayAge, MonthEnum month)
        {
            return 0;
        }

        protected virtual double GetWoolProductionMetabolicEnergy()
        {
            return 0;
        }

        protected virtual double GetMetabolicMilk(MonthEnum month, double averageMilk)
        {
            return 0;
        }

        /// <summary>
        /// Daily pregnancy ME is the period's net energy divided by Kpreg and the day count, raised
        /// by 15%. For example, 13.3 MJ over 30 days gives 13.3 / 0.133 / 30 × 1.15 ≈ 3.83 MJ per
        /// day.
        /// </summary>
        protected virtual double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
        {
            return (pregnanacy / Kpreg / numberOfDays) * 1.15;
        }

        protected virtual double GetWoolProductionDuringLactation()
        {
            return 0;
        }

        /// <summary>
        /// Milk's share of the young animal's energy falls linearly with age in weeks. With factor
        /// 0.015 at age 35 days, the multiplier is 1 + 0.26 − 0.075 = 1.185 and proportionOfMilk is
        /// 0.185 / 0.26 ≈ 0.71. From about 121 days (0.26 / 0.015 weeks) the multiplier stays at
        /// 1.0 and the milk proportion is 0. Each call adds the proportion to
        /// results.AverageMilkProportion and counts the day.
        /// </summary>
        protected virtual double GetMilkProportionPreWeaning(double age, double factor, DailyResultArgs results, ref double proportionOfMilk, ref int propMilkDays)
        {
            double meProportionMilk = 1.0 + (0.26 - factor * (age / 7.0));

            if (meProportionMilk < 1.0)
            {
                meProportionMilk = 1.0;
                proportionOfMilk = 0.0;
            }
            else
            {
                proportionOfMilk = (meProportionMilk - 1) / 0.26;
            }
            results.AverageMilkProportion += proportionOfMilk;
            propMilkDays++;
            return meProportionMilk;
        }

        /// <summary>
        /// Activity energy from the distances Hkm and Vkm, scaled by mean live weight and reduced
        /// by the month's proportion of time on pads.
        /// </summary>
        protected virtual double GetMetabolicActivity(MonthEnum month, double meanLiveWeight)
        {
            return meanLiveWeight * (0.0026 * Parameters.Hkm + 0.028 * Parameters.Vkm) * (1 - Parameters.ProportionOnPads[month]);
        }

        /// <summary>
        /// Extra dairy activity, scaled by lactating days minus one and by the summed OAD factor,
        /// each divided by the day count. It is zero when at most one day was lactating.
        /// </summary>
        protected virtual double GetMetabolicActivity(MonthEnum month, double meanLiveWeight, DailyResultArgs results, double numberDays)
        {
            return 0.0026 * meanLiveWeight * 2.0 * Math.Max(0, results.DaysLactating - 1) / numberDays * results.OAD / numberDays;
        }

        protected virtual double GetAdjustedLiveWeight(int dayLactation, double lactlen, double lwtchange)
        {
            return lwtchange;
        }

        /// <summary>
        /// The base version takes the non-dairy path, so lactation ends on the weaning day. Passing
        /// true instead makes lactation end when lactlen is reached.
        /// </summary>
        protected virtual void DetermineDayLactation(DailyResultArgs results, int day, double lactlen)
        {
            DetermineDayLactation(results, false, day, lactlen);
        }

        /// <summary>
        /// Used as fH in MonthlyCalculations, where it scales chewing energy with mean live weight
        /// and intake.
        /// </summary>
        protected virtual double GetSpGrazeFactor(double liveWeight)
        {
            return 0.0025;
        }
        #endregion

        #region helpers

        /// <summary>
        /// Advances the lactation counter by one day. The dairy path stops at lactlen, and the
        /// non-dairy path stops on the mean weaning day. Otherwise an active counter and
        /// DaysLactating both grow. A counter of 0 is left alone, so lactation only starts where
        /// DailyCalculations sets it to 1 on the birthday.
        /// </summary>
        protected void DetermineDayLactation(DailyResultArgs results, bool isDairy, int day, double lactlen)
        {
            if (isDairy && _dayLactation == lactlen)
            {
                _dayLactation = 0;
                return;
            }

            if (day == (double)Parameters.MeanWeaningDay && !IsDairy)
            {
                _dayLactation = 0;
                return;
            }

            if (_dayLactation > 0)
            {
                _dayLactation++;
                results.DaysLactating++;
            }
        }

        /**
		+ * Daily calculations
		+ *
		+ * _input
		+ * Endday The end day of the month or period to be examined
		+ * startday The first day of the peiod to be investigated
		+ * startDayAge The mean age of the animals in days
		+ * lactlen The no of days of lactation
		+ * Gestationlen The length of gestation in days
		+ * lacfem A boolian value for whether the animal has had a lamb
		+ * gestfem Boolian value for whether the animal is pregnant
		+ * preweaning
		+ * startwt The start weight for the class of animal
		+ * (All other variables read from file)
		+ *
		+ * _output
		+ *
		+ * (ME of Pregnancy)(ME ne+c of lactation)(ME of basal maintenance)
		+ * and taken together the total average daily ME of lambs before weaning
		**/
        private void DailyCalculations(int startday, int endday, int startDayAge, int lactlen,
            int gestationLength, BirthParameters birthParams,
            bool lactatingFemale, bool gestatingFemale, bool preWeaning, double startWeight,
            double avDailyLwtChange, double annualMilkYield, double nEMilk, double km, double kl,
            double sexFactor, double kgf, DailyResultArgs results)
        {
            // The accumulators restart on each call, so one DailyResultArgs can serve both the
            // month pass and the pre-weaning pass. Its DayConception and DayLactation are not
            // reset here.
            results.NEpregnancy = 0;
            results.NElactation = 0;
            results.NEbasal = 0;
            results.MetabolicGain = 0;
            results.AverageMilkProportion = 0;
            results.OAD = 0;
            results.DaysLactating = 0;

            int propMilkDays = 0;
            double meProportionMilk = 1.0;

            int day = startDayAge; // day holds the age in days of the average animal in the group

            double bw;
            double imp;
            double airg = 0;
            double dailyLwtChange = 0;
            double propOfMilkinDiet = 0;
            double liveWt = startWeight; // liveWt holds the current live weight of the average animal in group

            if (day < MinimumLactatingAge)
                lactatingFemale = false; // min age 1 year 10 months

            if (day < MinimumGestationAge) // min age 12 months
                gestatingFemale = false;

            // DayConception is the number of days into gestation on startday: gestationLength
            // minus the days left until the birthday. For example, gestation 147, birthday 250 and
            // startday 200 give 97. When startday is on or after the birthday, the days left wrap
            // through the year end: birthday 20 and startday 340 give 147 − 45 = 102. Values
            // outside 1..gestationLength leave it 0, meaning not pregnant.
            if (gestatingFemale)
            {
                // determine the day of conception to calc energy from pregnanacy
                if (startday < Parameters.Meanbirthday)
                    DayConception = gestationLength - (Parameters.Meanbirthday - startday);
                else
                    DayConception = gestationLength - (Parameters.Meanbirthday + DataConstants.DaysInYear - startday);

                if (DayConception < 0)
                    DayConception = 0;
                if (DayConception > gestationLength)
                    DayConception = 0;
            }

            // calc the ME ne's for each day
            for (int n = startday; n <= endday; n++)
            {
                // do pregnancy
                if (gestatingFemale && DayConception > 0)
                {
                    // ra is the fraction of gestation elapsed, passed to the subclass. On the
                    // birthday the counter returns to 0, so pregnancy stops adding energy.
                    double ra = ((double)DayConception) / ((double)gestationLength);

                    results.NEpregnancy += CalculatePregnancyNE(ra, Parameters.SRW, gestationLength, birthParams);
                    DayConception++;
                    if (n == Parameters.Meanbirthday)
                        DayConception = 0;
                }

                // do lactating females
                if (lactatingFemale)
                {
                    // Lactation starts on the mean birthday. A negative daily yield counts as
                    // zero, and dairy herds also sum the once-a-day milking factor.
                    if (n == Parameters.Meanbirthday)
                        _dayLactation = 1;

                    if (_dayLactation > 0)
                    {
                        imp = CalculateMilkYield(_dayLactation, lactlen, Parameters.Slope, birthParams.MLE, birthParams.BFM);
                        if (imp < 0)
                            imp = 0;
                        results.NElactation = results.NElactation + imp * nEMilk;
                        if (IsDairy)
                            results.OAD += GetOnceADayMilkingFactor(Parameters.OnceADayMilking, results.DaysLactating, lactlen);
                    }

                    // Advances the counter after today's yield has been counted.
                    DetermineDayLactation(results, n, lactlen);
                }

                // do pre weaning requirements 
                if (preWeaning || ProducesMilk)
                {
                    // calc the milk proportion of the me
                    if (day < WeaningAge)
                        meProportionMilk = GetMilkProportionPreWeaning(day, 0.015, results, ref propOfMilkinDiet, ref propMilkDays);
                }

                // do ether pre or post weaning requirements

                airg = 0;
                // bw is the efficiency denominator for gain energy. With IncludeLWG off, airg
                // stays 0, bw stays 1 and dailyLwtChange stays 0, so no gain energy accrues and
                // liveWt never changes.
                bw = 1.0;

                // Efficiency choice: lactating and losing weight uses kl/0.84; lactating otherwise
                // uses kl × 0.95; others losing weight use km/0.8; gaining animals use kgf,
                // blended towards 0.7 by the milk share of the diet. MonthlyCalculations passes ld
                // as km and kgr as kgf.
                if (Parameters.IncludeLWG) // perhaps always true for NZ environment?
                {
                    // get mean daily growth
                    dailyLwtChange = avDailyLwtChange;
                    // cal liveweight of the average animal in the group
                    // at the start of today

                    double matureSizeProportion = liveWt / Parameters.MatureWeight;

                    // calc the c factor defined by species,sex and age (BSc thesis)
                    // C factor coefficients changed to match C code
                    double ctemp = dailyLwtChange * 1000.0 * 0.92 / (4.0 * Math.Pow(Parameters.SRW, 0.75)) - 1.0;
                    // airg is logistic in the mature-size proportion, centred at 0.4. Small
                    // animals get about 6.7 + ctemp and mature ones about 6.7 + KlBreedWeight. At
                    // proportion 0.4 it is midway, so ctemp 0 gives 6.7 + 20.3 / 2 = 16.85.
                    airg = 6.7 + ctemp + (KlBreedWeight - ctemp) / (1 + Math.Exp(-6 * (matureSizeProportion - 0.4)));

                    // temp
                    if (lactatingFemale && _dayLactation > 0)
                        dailyLwtChange = GetAdjustedLiveWeight(_dayLactation, lactlen, dailyLwtChange);
                        
                    // set up the denominators
                    if (lactatingFemale && _dayLactation > 0 && dailyLwtChange < 0)
                        bw = kl / 0.84;
                    else if (lactatingFemale && _dayLactation > 0)
                        bw = kl * 0.95;
                    else if (dailyLwtChange < 0)
                        bw = km / 0.8;
                    else
                        bw = kgf * ((1.0 - propOfMilkinDiet)) + 0.7 * propOfMilkinDiet;
                }

                // The floor keeps the Math.Pow base positive.
                if (liveWt < 0.01) // Same as in ZPF
                    liveWt = 0.01;

                // In the pre-weaning pass, basal and gain energy accrue only while day is below
                // WeaningAge.
                if (!preWeaning || (preWeaning && day < WeaningAge))
                {
                    // Basal net energy is 1.4 × sex factor × milk multiplier × 0.28 × age factor ×
                    // weight^0.75. The age factor exp(−0.00008 × day) reaches its 0.84 floor at
                    // about 2179 days.
                    results.NEbasal = results.NEbasal + SpeciesMaint * sexFactor * meProportionMilk * 0.28 *
                        Math.Max(Math.Exp(-0.00008 * day), 0.84) * Math.Pow(liveWt, 0.75);
                    results.MetabolicGain = results.MetabolicGain + dailyLwtChange * 0.92 * airg / bw;
                }
                // day is the animal's age, so age and weight both advance once per simulated day.
                day++;
                liveWt += dailyLwtChange;
            }
            // The divisor is endday − startday, for example 29 for a 30-day range.
            results.AverageMilkProportion = results.AverageMilkProportion / (endday - startday);
        }

        /// <summary>
        /// Handles one month. It sets the diet efficiencies and sex factor, runs the daily loop
        /// over the whole month, and turns the summed net energies into daily ME. It then refines
        /// the chewing term once from the estimated intake and stores monthly totals. For lactating
        /// females it runs a second daily loop over the young's pre-weaning range.
        /// </summary>
        private void MonthlyCalculations(MonthEnum month, int startDayAge, double currentweight, BirthParameters birthParams)
        {
            double ld = 0;
            double kgr = 0;
            int imm = 0;
            var results = new DailyResultArgs();
            results.DayConception = DayConception; // conran = dayconception
            results.DayLactation = _dayLactation;

            //Local variables
            double dme;

            // Digestibility of the month's diet, used only to scale chewing energy.
            double fkm = ConvertMEToDigestability(Parameters.DietME[month]);

            MEmonth[month] = 0;
            MEprewean[month] = 0;
            MEmilk[month] = 0;
            MEyoung[month] = 0;
            PropIntakeWhileLactating[month] = 0;

            // Efficiencies from diet ME. For example, DietME 11 gives me0 ≈ 0.598, ld ≈ 0.712 for
            // maintenance, KL ≈ 0.629 for lactation and kgr = 0.468 for growth.
            double me0 =  Parameters.DietME[month] / 18.4;
            ld =  0.35 * me0 + 0.503;
            KL =  0.35 * me0 + 0.42;
            kgr =  0.042 * Parameters.DietME[month] + 0.006;

            double k = 1.0;

            // k is the sex factor that multiplies basal energy.
            if (Parameters.MixedSex == true)
                k = 1.075;
            else
                if (Parameters.Male == true)
                    k = 1.15;       // Changed from 1.2 to 1.15 24/07/01

            double curwt = currentweight;
            // Per-day weight change from the monthly change; the subclass may replace it below.
            double lwg   = Parameters.LiveWeightChange[month] / CalendarHelper.DaysInMonth(month);

            double my = GetAnnualMilkYield(Parameters.AnnualMilkYield);

            double tempA = 0;
            // The subclass fills tempA with the mean live weight and may adjust curwt and lwg.
            CalculateMonthlyLiveWeight(month, _dayLactation, ref curwt, ref tempA, ref lwg);
            double fH	 = GetSpGrazeFactor(tempA);
            double nEMilk = GetnEMilk();

            if (Utils.IsZero(curwt))
                curwt = Parameters.HerdWeight;

            double lbw = birthParams.CalcMeanBirthWt();

            // imm keeps the lactation day at month start, before the daily loop advances
            // _dayLactation.
            imm = _dayLactation;
            bool preWeaning = false;
            // startday is the month's first day-of-year and endday its last day, inclusive.
            DailyCalculations(DataConstants.MonthStartDays[month],
                        (DataConstants.MonthStartDays[month] + CalendarHelper.DaysInMonth(month) - 1),
                        startDayAge,
                        Parameters.LactationLength,
                        GestationLength,
                        birthParams,
                        Parameters.LactatingFemale,
                        Parameters.GestatingFemale,
                        preWeaning,
                        curwt,
                        lwg,
                        my,
                        nEMilk,
                        ld,
                        KL,
                        k,
                        kgr,
                        results);

            double temp = (double)(CalendarHelper.DaysInMonth(month));
            // Movement energy is 0.0026 × mean weight × slope factor, divided by a pasture-mass
            // term and reduced by pad time. More pasture mass shrinks it: flat ground, 500 kg and
            // pasture mass 2 give 1.3 / 0.274 ≈ 4.74.
            double td = .0026 * tempA * SlopeMoveFactor[Parameters.Slope] /
                        ((5.7E-05 * this.Enterprise.GetPastureMass(Parameters.Slope) * 1000) + 0.16) *
                        (1 - Parameters.ProportionOnPads[month]);

            double mkme = GetMetabolicActivity(month, tempA);
            if (IsDairy && Parameters.LactatingFemale)
                mkme += GetMetabolicActivity(month, tempA, results, temp);
                        
            // Turns the month's totals into daily figures by dividing by the day count.
            double cme = GetMetabolicEnergyDuringPregnancy(results.NEpregnancy, temp);
            double lme = results.NElactation / KL / temp;
                                                            
            double sme = results.NEbasal / temp;
            // First chewing estimate, 4.6% of basal; it is replaced once intake is estimated.
            double se  = sme * 0.046;

            results.MetabolicGain = results.MetabolicGain / temp;

            double lpme    = GetVelvetProductionMetabolicEnergy(startDayAge, month);
            double woolme  = GetWoolProductionMetabolicEnergy();

            double pme = lme + woolme + results.MetabolicGain + lpme; //production me
            // Maintenance demand is the net-energy terms over ld, plus pregnancy ME, plus 10% of
            // production ME. The first intake estimate dme adds production and pregnancy ME again.
            double tme = (sme + se + td + mkme) / ld + cme + 0.1 * pme;
            double dd1 = tme;

            ////calc the me intake's
            dme = tme + pme + cme;

            ////calculate the dmd dm from the input ME
             double dmd = dme / Parameters.DietME[month];
             // dmd is the daily dry-matter intake estimate (ME demand divided by diet ME density),
             // floored at 0.
             if (dmd < 0)
                 dmd = 0;

             // Chewing is recomputed from weight, fH, intake and digestibility, where 0.9 −
             // fkm/100 floors at 0.1 once fkm reaches 80. tme is then recalculated without the
             // pregnancy term, which MEmonth adds separately.
             se = tempA * fH * dmd * Math.Max (0.9 - (fkm / 100), 0.1);
             
             tme = (sme + se + td + mkme) / ld + 0.1 * pme;
             if (Math.Abs(tme - dd1) >= 1)
                 dd1 = tme;

             //Detelmine the proportion of the feed intake while lactating
             if (results.DaysLactating == CalendarHelper.DaysInMonth(month))
                 PropIntakeWhileLactating[month] = 1;
             else if (results.DaysLactating == 0)
                 PropIntakeWhileLactating[month] = 0;
             else
            {
                 // For a partly lactating month, lactation ME plus the other daily ME scaled by
                 // the lactating fraction is divided by total daily demand and clamped to 0..1. A
                 // fully lactating or non-lactating month is set to 1 or 0 directly.
                 PropIntakeWhileLactating[month] = lme + (cme + results.MetabolicGain + tme + woolme
                                                                 + lpme) * (results.DaysLactating / (double)CalendarHelper.DaysInMonth(month));
                 if (tme + pme > 0)
                     PropIntakeWhileLactating[month] = PropIntakeWhileLactating[month] / (tme + pme);
                 if (PropIntakeWhileLactating[month] > 1)
                     PropIntakeWhileLactating[month] = 1;
                 if (PropIntakeWhileLactating[month] < 0)
                     PropIntakeWhileLactating[month] = 0;
             }

             // Monthly totals are daily values times days. Movement, activity, basal and chewing
             // are net energy, so they are divided by ld; the rest are already ME.
             MEmonth[month] = (tme + pme + cme) * temp;
             MonthlyMEmove[month] = (td / ld) * temp;
             MonthlyMEactivity[month] = (mkme / ld) * temp;
             MonthlyMEpregnancy[month] = cme * temp;
             MonthlyMElactation[month] = lme * temp;
             MonthlyMEbasal[month] = (sme / ld) * temp;
             MonthlyMEwool[month] = woolme * temp;
             MonthlyMEchew[month] = (se / ld) * temp;
             MonthlyMEgain[month] = results.MetabolicGain * temp;
        
             //Do the total ulimate young animal requirment
             if (startDayAge < (DataConstants.DaysInYear))
                 MEyoung[month] = MEyoung[month] + MEmonth[month];

             // Do the pre weaning case
             if (startDayAge < DataConstants.DaysInYear)
                MEmilk[month] = GetMetabolicMilk(month, results.AverageMilkProportion);
                
            // start calc me during prewean birth - weaning
             if (WeaningAge > 0 && 
                 Parameters.LactatingFemale &&
                 startDayAge > MinimumLactatingAge &&   // small ewes are not lactating
                 imm < WeaningAge &&
                 imm + 1 > 0)
             {
                 //Do the average metabolic and production energy
                 k = 1.075; // Mature Wool Weight <= 5kg, < 10 months
                 // Pre-weaning pass for the young, for lactating females older than
                 // MinimumLactatingAge whose month-start lactation day is below WeaningAge. Here k
                 // is set to the mixed-sex 1.075 for the young.
                 woolme = GetWoolProductionDuringLactation();

                 // min and max day's defining lactating period
                 int minDay = imm + 1;
                 // The range runs from the day after the month-start lactation day to the
                 // counter's value after the loop. If lactation ended during the month, the end is
                 // taken as the lactation length. ld is then blended towards 0.85 by the milk
                 // share, so ld 0.712 with share 0.5 gives 0.781.
                 int maxDay = _dayLactation;
                 if (maxDay == 0)
                     if (imm > 0)
                         maxDay = Parameters.LactationLength;
                 // proportion of te intake whilst lactating
                 ld = ld * (1 - results.AverageMilkProportion) + 0.85 * results.AverageMilkProportion;
                
                // A range of at least two days is needed; otherwise this month gets no pre-weaning
                // values.
                if (minDay >= 0 && maxDay > 1 && maxDay > minDay)
                {
                    // Lactation days double as the young's ages, with lactation and gestation off.
                    // Weight starts at WeaningWeight with daily gain (WeaningWeight − mean birth
                    // weight) / WeaningAge. The call resets and reuses results.
                    DailyCalculations(minDay,
                                       maxDay,
                                       minDay, // not a mistake, day age is min day of the range
                                       0,
                                       0, // not used by prewean
                                       new BirthParameters(), // default so none returned
                                       false,
                                       false,
                                       true, // pre wean calcs
                                       WeaningWeight, // equivilent to Cfac[12], prewean mean weight
                                       (WeaningWeight - lbw) / WeaningAge, // used to calc CFAC, daily lwg
                                       0, // not used by prewean
                                       0, // not used by prewean
                                       ld, // used to calc meprewean
                                       KL, // not used
                                       k,  // used to calc meprewean
                                       kgr, // used to calc meprewean
                                       results);

                    ////calc the DMd and DM intake for this period.
                    td = .0026 * tempA * SlopeMoveFactor[Parameters.Slope] * TSR /
                         ((5.7E-05 * this.Enterprise.GetPastureMass(Parameters.Slope) * 1000) + 0.16);

                    // Pre-weaning movement and activity ignore pad time, and movement is scaled by
                    // TSR.
                    mkme = tempA * (0.0026 * Parameters.Hkm + 0.028 * Parameters.Vkm);

                    // The averaging day count for the young is maxDay − minDay.
                    temp = (double)(maxDay - minDay);
                  
                    cme = 0;
                    lme = 0;

                    sme = results.NEbasal / temp;
                    se  = sme * 0.046;
                    results.MetabolicGain = results.MetabolicGain / temp;

                    // Production ME for the young is only wool and gain; pregnancy and lactation
                    // are zero.
                    double prme = woolme + results.MetabolicGain;
                    tme = (sme + se + td + mkme) / ld + 0.1 * prme;
                    double dd1a = tme;

                    // calc the me intake
                    double prme1 = tme + prme;
                    dmd = prme1 / Parameters.DietME[month];
                    if (dmd < 0)
                        dmd = 0;
                    
                    se = tempA * fH * dmd * Math.Max(0.9 - (fkm/100), 0.1);
                    tme = (sme + se + td + mkme) / ld + 0.1 * prme;
                    if (Math.Abs(tme - dd1a) >= 1)
                        // calc the results
                        dd1a = tme;
                    // MEprewean is the total over the range. MEmilk is the mother's lactation ME,
                    // capped at MEprewean.
                    MEprewean[month] = (tme + prme) * temp;
                    MEmilk[month] = MonthlyMElactation[month];
                    if (MEprewean[month] < MEmilk[month]) // min value of 0 (in c code this is weird, prewean - prewean)
                        MEmilk[month] = MEprewean[month];

                    //calc total ulimate young animal requrements as well
                    if (minDay < (DataConstants.DaysInYear))
                        MEyoung[month] = MEyoung[month] + MEprewean[month];
                }
             }
        }
        #endregion

        #region subclasses/structs
        /// <summary>
        /// This is in state for the composition of the mob whilst looping through each day
        /// </summary>
        protected class DailyResultArgs
        {
            public int DayConception {get;set;}
            public int DayLactation { get; set; }

            /// <summary>
            /// The number of days in the month that the ewes were lactating, (on average)
            /// </summary>
            public int DaysLactating { get; set; }

            /// <summary>
            /// Net energies summed across days; MonthlyCalculations divides them by the day count.
            /// </summary>
            public double NEpregnancy;
            public double NElactation { get; set; }
            public double NEbasal { get; set; }
            public double MetabolicGain { get; set; }

            public double AverageMilkProportion { get; set; }

	        /// <summary>
	        /// Sum of the once-a-day milking factor over lactating days, added to only for dairy
	        /// herds.
	        /// </summary>
	        public double OAD;
        }
        #endregion
        /// <summary>
        /// Subclass-supplied birth outcome: litter-size proportions, birth weights, and the BFM and
        /// MLE values passed to milk yield.
        /// </summary>
        internal class BirthParameters
        {
            public double ProportionSingle;
            public double ProportionTwin;
            public double ProportionTriplet;
            public double ProportionQuadruplet;
            public double BirthWeight1;
            public double BirthWeight2;
            public double BirthWeight3;
            public double BirthWeight4;
            public double BFM;
            public double MLE;

            /// <summary>
            /// Birth weight weighted by litter proportions, without normalising. For example, 0.6
            /// singles at 5 kg and 0.4 twins at 4 kg give 4.6 kg.
            /// </summary>
            public double CalcMeanBirthWt()
            {
                return this.BirthWeight1 * this.ProportionSingle + this.BirthWeight2 * this.ProportionTwin + this.BirthWeight3 * this.ProportionTriplet + this.BirthWeight4 * this.ProportionQuadruplet;
            }
        }
    }
}
