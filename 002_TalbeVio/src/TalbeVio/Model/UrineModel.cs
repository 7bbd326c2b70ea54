/*
 * Estimates how much nitrogen from one month's urine is volatilised, denitrified and leached, and
 * what inhibitor rates save. GetMonthUrineNitrogenLosses first has MonthUrineNLossesBTCfactors
 * store soil-water and climate set points in instance fields. It then follows a start amount of
 * 750 through ammonium, three nitrate cohorts, uptake, immobilisation and leaching for up to 24
 * months, and scales the leached share back to the urine amount. The private helpers change the
 * MonthPool objects and counters passed to them by reference, so their order inside the monthly
 * loop matters. GetProportionOfUrine is a standalone static lookup.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using TalbeVio.Schema;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm;

using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Model
{
    /// <summary>
    /// Calculate the nitrogen loss for urine
    /// </summary>
    internal class UrineModel
    {

        #region ModelArgs

        /// <summary>
        /// Holds a block-level loss factor as one overall value plus a per-month MonthDataDouble,
        /// which is created with the object so it is never null.
        /// </summary>
        internal class BlockNitrogenLossFactorsArgs
        {
            public double Factor;
            public MonthDataDouble MonthFactor = new MonthDataDouble();
        }

        /// <summary>
        /// Leaching times HardGraze scales the final urine leaching loss in
        /// GetMonthUrineNitrogenLosses. A new instance has both at zero, which makes that loss zero
        /// until SetLeachingFactor is called and HardGraze is given a value.
        /// </summary>
        internal class EnterpriseNitrogenLossFactorArgs
        {
            /// <summary>
            /// The private setter means SetLeachingFactor is the only way to fill Leaching, taking
            /// it from the enterprise passed in.
            /// </summary>
            public double Leaching { get; private set; }

            public double Volatisation { get; set; }
            public double Denitrification { get; set; }
            public double Immobilisation { get; set; }
            public double HardGraze { get; set; }

            public void SetLeachingFactor(Enterprise.LivestockEnterprise enterprise)
            {
                Leaching = enterprise.GetUrineLeachingFactorProportion();                
            }
        }

        /// <summary>
        /// Nitrogen amounts held for each of the first three months
        /// </summary>
        internal class MonthPool
        {
            /// <summary>
            /// Keyed only by the months GetRange returns. The constructor adds each of them with
            /// zero, so a lookup for any other month throws KeyNotFoundException, and Sum covers
            /// just these entries.
            /// </summary>
            private Dictionary<MonthEnum, double> _pool;

            public MonthPool()
            {
                _pool = new Dictionary<MonthEnum, double>();
                foreach (MonthEnum month in GetRange())
                {
                    _pool.Add(month, 0);
                }
            }

            public double Get(MonthEnum month)
            {
                return _pool[month];
            }

            public void Set(MonthEnum month, double value)
            {
                _pool[month] = value;
            }

            public void Add(MonthEnum month, double value)
            {
                // Uses += on the indexer, so the month must already be a key; it accumulates onto
                // the stored amount, unlike Set, which replaces it.
                _pool[month] += value;
            }

            public double Sum()
            {
                return _pool.Sum(p => p.Value);
            }

            public void Zero()
            {
                foreach (MonthEnum month in GetRange())
                {
                    Set(month, 0);
                }
            }

            /// <summary>
            /// Share an amount of nitrogen over the months in proportion to their current amounts
            /// </summary>
            public void CalculateMinAndProportion(double nMin, Action<MonthEnum, double> add)
            {
                // The total is taken once before the loop, so each month's share uses the amounts
                // as they were before any share is added back through the callback. Example:
                // amounts 10, 30 and 0 with nMin 8 give shares 2, 6 and 0. A zero total would give
                // NaN shares, which is why AddFertiliserToPool checks for an empty pool first.
                double total = Sum();
                double share;
                foreach (MonthEnum month in GetRange())
                {
                    share = nMin * Get(month) / total;
                    add(month, share);
                }
            }

            /// <summary>
            /// In the urine calculation the entries are nitrate cohorts counted by months since
            /// application (first, second, third and later), not calendar months; actualMonth
            /// carries the calendar month.
            /// </summary>
            public IEnumerable<MonthEnum> GetRange()
            {
                return MonthEnum.January.GetInRange(MonthEnum.March);
            }
        }

        #endregion

        private const bool USE_ORGANIC_NITROGEN_LEACH = true;

        /// <summary>
        /// Supplies the region's nitrogen concentration used for the monthly uptake base, so its
        /// Region must be available before GetMonthUrineNitrogenLosses runs.
        /// </summary>
        Farm.FarmManagement _farmManager;

        BlockNitrogenLossFactorsArgs
            _leachingFactor = new BlockNitrogenLossFactorsArgs(),
            _volatisationFactor = new BlockNitrogenLossFactorsArgs(),
            _denitrificationFactor = new BlockNitrogenLossFactorsArgs();

        MonthDataDouble _immobilisationByMonth = new MonthDataDouble();
        MonthDataDouble _emissionFactorDenitrification;

        /// <summary>
        /// These five fields are written by MonthUrineNLossesBTCfactors at the start of each
        /// GetMonthUrineNitrogenLosses call. They are read later in the same call by
        /// OffsetChangeInWinterShift, GetProportionLeaching and the RaceTrack calls, so they hold
        /// the state of the most recent calculation.
        /// </summary>
        private double _potentialAvailableWater;
        private double _nPV1; //Nitrogen point variable 1
        private double _nPV3; //Nitrogen point variable 3
        private double _nPV2; //Nitrogen point variable 2
        private double _rNL2;//Intermediate value

        /// <summary>
        /// N Immobilisation by month
        /// </summary>
        public MonthDataDouble ImmobilisationByMonth
        {
            get 
            { 
                return _immobilisationByMonth;
            }
        }

        #region Constructor

        /// <summary>
        /// Builds its own FarmManagement and an empty emission factor set; the other constructors
        /// also chain into the three-argument one.
        /// </summary>
        public UrineModel() : this(new Farm.FarmManagement(), new MonthDataDouble())
        {
        }

        public UrineModel(Farm.FarmManagement farmManagement) : this(farmManagement, new MonthDataDouble())
        {
        }

        public UrineModel(Farm.FarmManagement farmManagement, MonthDataDouble emissionFactorDenitrification)
        {
            _farmManager = farmManagement;
            _emissionFactorDenitrification = emissionFactorDenitrification;   
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Calculate the nitrogen loss values for a livestock enterprise for the farm (not block)
        /// </summary>
        /// <param name="animal">Livestock enterprise to calculate loss for</param>
        /// <param name="percentageOfMale">Percentage of males in the livestock enterprise</param>
        /// <param name="args">EnterpriseNitrogenLossFactorArgs</param>
        public void GetNitrogenLossForEnterprise(Enterprise.LivestockEnterprise animal, double percentageOfMale, EnterpriseNitrogenLossFactorArgs args)
        {
            // Only HardGraze is set, to 1, so at the final leaching step the loss is scaled by
            // Leaching alone.
            args.HardGraze = 1;
        }
        
        /// <summary>
        /// Get the nitrogen loss for a month
        /// </summary>
        /// <param name="month">Urine applied month</param>
        /// <param name="climate">Climate structure</param>
        /// <param name="soilWater">SoilData.SoilWaterContent structure</param>
        /// <param name="soilMoisture">MonthDataDouble of soil moisture values</param>
        /// <param name="urinePerMonth">Urine volume per month</param>
        /// <param name="enterpriseFactorArgs">EnterpriseNitrogenLossFactorArgs class</param>
        /// <param name="hasIrrigation">Block has irrigatiuon</param>
        /// <param name="denitrificationPuggingFactorTime">Block denitrification pugging factor over time</param>
        /// <param name="nitrogenImmobilisationPotential">Nitrogen immobilisation potential</param>
        /// <param name="nUrineVolat">Nitrogen volatilisation</param>
        /// <param name="nUrineDenit">Nitrogen denitrification</param>
        /// <param name="nUrineLeach">Nitrogen leaching</param>
        public void GetMonthUrineNitrogenLosses(       
            MonthEnum month,
            ClimateData climate,
            SoilWaterContentArgs soilWater,
            MonthDataDouble soilMoisture, 
            double urinePerMonth,
            EnterpriseNitrogenLossFactorArgs enterpriseFactorArgs,
            bool hasIrrigation,
            double denitrificationPuggingFactorTime,
            NImmobPotentialEnum nitrogenImmobilisationPotential,
            double emissionFactorDenitrication,
            MonthDataDouble fertiliserNitrogen,
            MonthDataDouble fTemp,
            MonthDataDouble urineUptakeFactors,
            MonthDataDouble waterMovement,
            MonthDataDouble transpiration,
            MonthDataDouble aETP,
            ref double nSaveVolat, ref double nSaveDenit, ref double nSaveLeach,
            ref double nUrineVolat, ref double nUrineDenit, ref double nUrineLeach)
        {
            // Passing zero for both inhibitor rates means neither inhibitor branch runs, so
            // nSaveVolat, nSaveDenit and nSaveLeach come back as zero.
            GetMonthUrineNitrogenLosses(month, climate, soilWater, soilMoisture, urinePerMonth,
                0, 0, //no aRDCD leach or N2O inhibition
                enterpriseFactorArgs, hasIrrigation,
                denitrificationPuggingFactorTime, nitrogenImmobilisationPotential, emissionFactorDenitrication,
                fertiliserNitrogen, fTemp, urineUptakeFactors, waterMovement, transpiration, aETP,
                ref nSaveVolat, ref nSaveDenit, ref nSaveLeach,
                ref nUrineVolat, ref nUrineDenit, ref nUrineLeach);
        }

        /// <summary>
        /// Get the nitrogen loss for a month
        /// </summary>
        /// <param name="month">Urine applied month</param>
        /// <param name="climate">Climate structure</param>
        /// <param name="soilWater">SoilData.SoilWaterContent structure</param>
        /// <param name="soilMoisture">MonthDataDouble of soil moisture values</param>
        /// <param name="urinePerMonth">Urine volume per month</param>
        /// <param name="aRDCDLeach">Autumn rate of dicyandiamide application or Calcium Ammonium Nitrate. Used for inhibiting urine leaching loss</param>       
        /// <param name="rDCDN20">Rate of dicyandiamide application used for inhibiting N2O from urine N</param>       
        /// <param name="enterpriseFactorArgs">EnterpriseNitrogenLossFactorArgs class</param>
        /// <param name="hasIrrigation">Block has irrigatiuon</param>
        /// <param name="denitrificationPuggingFactorTime">Block denitrification pugging factor over time</param>       
        /// <param name="nitrogenImmobilisationPotential">Nitrogen immobilisation potential</param>
        /// <param name="nUrineVolat">Nitrogen volatilisation</param>
        /// <param name="nUrineDenit">Nitrogen denitrification</param>
        /// <param name="nUrineLeach">Nitrogen leaching</param>
        public void GetMonthUrineNitrogenLosses(
            MonthEnum month,
            ClimateData climate,
            SoilWaterContentArgs soilWater,
            MonthDataDouble soilMoisture,
            double urinePerMonth,
            double aRDCDLeach,
            double rDCDN20,
            EnterpriseNitrogenLossFactorArgs enterpriseFactorArgs,
            bool hasIrrigation,
            double denitrificationPuggingFactorTime,
            NImmobPotentialEnum nitrogenImmobilisationPotential,
            double emissionFactorDenitrication,
            MonthDataDouble fertiliserNitrogen,
            MonthDataDouble fTemp,
            MonthDataDouble uptakeDistFactor,
            MonthDataDouble waterMovement,
            MonthDataDouble transpiration,
            MonthDataDouble aETP,
            ref double nSaveVolat, ref double nSaveDenit, ref double nSaveLeach,
            ref double nUrineVolat, ref double nUrineDenit, ref double nUrineLeach)
        {	
            double 
                vo, //Volatisation propn of N from urine volat
                dn, //Denitrification propn fo N denit
                inhibition, //Proportion saved by the inhibitor
                immobilisationRate,
                fImm,
                nImmob = 0, //N from immobilisation
                nLeach = 0, //N lost through leaching
                nUImmob = 0, //total N from immob
                uptakeAdj; //Uptake adjusted for the transpiration deficit
            MonthEnum actualMonth;
            double nPV1c;
            double nPV2c;
            double nPV3c;
            double porvolRoots;
            MonthPool nO3Pool = new MonthPool();
            MonthPool totalWaterMovement = new MonthPool();
            MonthPool nO3Uptake = new MonthPool();
            MonthPool prevproportionLeaching = new MonthPool();
            double nuLeach=0, //N available to leach
                nH4Uptake, //N nitrified in the month
                excessUptake = 0; //Uptake in excess of the nitrate pool
                Action<MonthEnum> racetrack;

            // Every output is zeroed before the early return, so a call with no urine reports zero
            // losses and zero savings rather than keeping the caller's earlier values.
            nSaveVolat = 0;
            nSaveDenit = 0;
            nSaveLeach = 0;
            nUrineVolat = 0;
            nUrineDenit = 0;
            nUrineLeach = 0;

            //no urine to return
            if (urinePerMonth <= 0)
                return;

            //Volatilisation, denitrification
            MonthUrineNLossesBTCfactors(month, soilMoisture[month], soilWater, climate, hasIrrigation);

            vo = enterpriseFactorArgs.Volatisation * _volatisationFactor.Factor * _volatisationFactor.MonthFactor[month];

            //Denitrification
            dn = 0; 

            uptakeAdj = 0;

            // fImm is the share of the start amount held back as immobilised: it is removed from
            // the ammonium start in N04Int and counted in nUImmob. Higher potential gives 0.05,
            // and every other value gives 0.2.
            fImm = 0;
            // immobilisationRate is the monthly fraction of each nitrate cohort that RaceTrack
            // immobilises, scaled by the temperature factor. Higher potential gives 0, and other
            // values give 0.025.
            immobilisationRate = 0;
            nImmob = 0;
            nUImmob = 0;
            nuLeach = 0;
            nLeach = 0;

            //Immobility factor
            if (nitrogenImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                fImm = 0.05;
            }
            else if (nitrogenImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                fImm = 0.3;
            }
            else
            {
                fImm = 0.2;
            }

            if (nitrogenImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                immobilisationRate = 0.0;
            }
            else if (nitrogenImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                immobilisationRate = 0.07;
            }
            else
            {
                immobilisationRate = 0.025;
            }

            //Volatilisation
            vo = 0.2 * (0.991 * (1 - Math.Exp(-0.282 * (climate.MonthlyTemperature[month] - 6.23))));
            // The fitted curve rises with temperature toward 0.2 × 0.991 ≈ 0.198 and is zero at
            // 6.23 degrees, so this floor keeps vo at 0.1 or more. Example: a mean temperature of
            // 16 gives 0.2 × 0.991 × (1 − e^−2.755) ≈ 0.186.
            if (vo < 0.1)
            {
                vo = 0.1;
    
            }

            // The inhibitor reduces vo itself, so the reduced vo is also used for the ammonium
            // start amount.
            if (aRDCDLeach > 0)
            {
                // The rate is taken as a percentage. A rate of 100 gives inhibition 0.2, so with
                // vo 0.186 and 100 urine, 3.72 is saved, 14.88 volatilises and vo drops to 0.1488.
                inhibition = 0.2 * aRDCDLeach / 100;
                nSaveVolat = urinePerMonth * vo * inhibition;
                nUrineVolat = urinePerMonth * vo * (1 - inhibition);
                vo *= (1 - inhibition);
            }
            else
            {
                nUrineVolat = urinePerMonth * vo;	
            }

            // dn is the denitrified fraction; together with vo and fImm it is taken off the start
            // amount before nitrification begins.
            dn = emissionFactorDenitrication * denitrificationPuggingFactorTime;
            
            // dn is capped at 0.35. When the product exceeds 0.7, the immobilisation rate also
            // rises by half, for example from 0.025 to 0.0375.
            if (dn > 0.7)
            {
                dn = 0.35;
                immobilisationRate *= 1.5;
            }
            else if (dn > 0.35)
            {
                dn = 0.35;
                immobilisationRate *= (1 + (1 - (0.7 - dn) / 0.35) * 1.5);
            }

            if (rDCDN20 > 0)
            {
                // The N2O inhibitor can save up to the whole denitrified amount. A rate of 50
                // gives 0.55, and rates from about 91 upward give 1, which leaves nUrineDenit at
                // 0.
                inhibition = Math.Min(1, 1.1 * rDCDN20 / 100);
                nSaveDenit = urinePerMonth * dn * inhibition;
                nUrineDenit = urinePerMonth * dn * (1 - inhibition);
            }
            else
            {
                nUrineDenit = urinePerMonth * dn;
            }

            nPV1c = 0;
            nPV2c = 0;
            nPV3c = 0;
            porvolRoots = 0;

            //Threshold amount of nitrate available such that N03:N04 is always greater than one.
            double prevdraintmax = 90 * (1 + ((_farmManager.Region.GetNitrogenConcentration() / 3.8)));
            double runningn = 0;
            double testn = 0;
            actualMonth = month;
            // The start amount of 750 minus the volatilised, denitrified and immobilised shares is
            // the ammonium left to nitrify. Example: vo 0.1, dn 0.05 and fImm 0.2 give 750 × 0.65
            // = 487.5.
            double N04Int = 750 * (1 - vo - dn - fImm);
            // N04Start keeps the starting value because each nitrification step moves a fraction
            // of the original ammonium, not of what remains in N04Int.
            double N04Start = N04Int;

            // nUImmob starts with the up-front immobilised share (150 when fImm is 0.2), and the
            // racetrack lambda adds each month's immobilisation to it.
            nUImmob = 750 * fImm;

            double aep = 0;

            OffsetChangeInWinterShift(month, 
                ref nPV1c,
                ref nPV2c,
                ref nPV3c);

            // The root-zone pore volume is 40/75 of nPV3c, for example 1.6 when nPV3c is 3.
            // GetProportionLeaching treats any pore volume above it as full leaching.
            porvolRoots = nPV3c * 40 / 75;

            // mon counts months since application, while actualMonth steps through calendar months
            // for temperature, fertiliser, uptake, drainage and transpiration lookups. The loop
            // stops early once ammonium plus nitrate reaches zero.
            for (int mon = 1; mon <= 24; mon++)
            {
                if (mon == 1)
                {
                    // In the first month only half the transpiration deficit counts: transpiration
                    // / aETP of 0.6 gives 1 − 0.4 / 2 = 0.8, while later months use 0.6 directly.
                    // aETP must be non-zero for every visited month, or the factor becomes
                    // infinite or NaN.
                    uptakeAdj = (1 - ((1 - transpiration[actualMonth] / aETP[actualMonth]) / 2));
                }
                else
                {
                    uptakeAdj = (transpiration[actualMonth] / aETP[actualMonth]);
                }
                
                if (mon == 1)
                {
                    // first month, creation of n03
                    runningn = GetAmmoniumNitrificationRate(MonthEnum.January,
                        climate.MonthlyTemperature[actualMonth]);

                    // The January and February arguments choose the elapsed days since
                    // application, while the temperature comes from the calendar month. The rate
                    // is cumulative and testn holds the fraction already moved, so only the
                    // increase is taken from N04Start. Example: 0.7 after the first month moves
                    // 0.7 of the start, and 0.9 after the second then moves 0.2 more.
                    if (runningn > testn) //Net nitrification
                    {
                        nH4Uptake = N04Start * (runningn - testn);
                        testn = runningn;
                    }
                    else
                    {
                        nH4Uptake = 0;
                    }

                    // Set starts the first cohort; the fresh MonthPool is all zero, so no earlier
                    // value is lost.
                    nO3Pool.Set(MonthEnum.January, nH4Uptake);
                    N04Int -= nH4Uptake;
                    if (N04Int < 0)
                    {
                        N04Int = 0;
                    }
                }
                else if (mon == 2)
                {
                    //nitrify the remaining ammonium through the second month, add to N03 pool
                    runningn = GetAmmoniumNitrificationRate(MonthEnum.February, 
                        climate.MonthlyTemperature[actualMonth]);
                    if (runningn > testn) //Net nitrification
                    {
                        nH4Uptake = N04Start * (runningn - testn);
                        testn = runningn;
                    }
                    else
                    {
                        nH4Uptake = 0;
                    }

                    nO3Pool.Add(MonthEnum.February, nH4Uptake);
                    N04Int -= nH4Uptake;
                    if (N04Int < 0)
                    {
                        N04Int = 0;
                    }
                }
                else if (mon == 3)
                {
                    //the rest moves into the N03 pool
                    nO3Pool.Add(MonthEnum.March, N04Int);
                    N04Int = 0; 
                }
                else if (N04Int > 0)
                {
                    //any ammonium left later also moves into the third N03 pool
                    nO3Pool.Add(MonthEnum.March, N04Int);
                    // Ammonium that appears after the third month, such as from fertiliser, moves
                    // into the third cohort at the start of the following month.
                    N04Int = 0;
                }

                //fertiliser addition
                if (fertiliserNitrogen[actualMonth] > 0)
                {
                    // AddFertiliserToPool splits this month's fertiliser between N04Int and the
                    // nitrate cohorts, only in calendar months with a positive amount.
                    AddFertiliserToPool(climate.MonthlyTemperature[actualMonth],
                        fTemp[actualMonth],
                        fertiliserNitrogen[actualMonth], 
                        ref N04Int,
                        ref nO3Pool);
                }

                //N uptake
                runningn = GetMonthlyUptakeAndAdjustPools
                    (mon, 
                    uptakeDistFactor[actualMonth],
                    uptakeAdj, 
                    prevdraintmax,
                    ref excessUptake,
                    ref nO3Pool,
                    ref nO3Uptake);

                //running uptake total
                aep += runningn;

                //remove the uptake
                N04Int -= excessUptake;

                 // The lambda captures mon, actualMonth and the running totals, so each of the
                 // three calls uses this month's temperature factor and drainage, and cohorts with
                 // no nitrate are skipped. RaceTrack overwrites nImmob and nLeach on every call,
                 // and the lambda adds them to nUImmob and nuLeach straight after.
                 racetrack = (raceMonth) => 
                {
                    if (nO3Pool.Get(raceMonth) > 0)
                    {
                        this.RaceTrack(raceMonth,
                            mon,
                            porvolRoots,
                            nPV1c, nPV2c, nPV3c, 
                            immobilisationRate, 
                            fTemp[actualMonth], 
                            this._potentialAvailableWater,
                            waterMovement[actualMonth], 
                            nO3Uptake.Get(raceMonth),
                            ref totalWaterMovement,
                            ref nO3Pool,
                            ref prevproportionLeaching,
                            ref nImmob,
                            ref nLeach);
                        nUImmob += nImmob;
                        nuLeach += nLeach;
                    }

                };
                // Each call touches only its own cohort's entries in the nitrate, uptake, water
                // movement and leaching pools.
                racetrack(MonthEnum.January);
                racetrack(MonthEnum.February);
                racetrack(MonthEnum.March);

                //end when amount of nitrogen is all gone
                runningn = N04Int + nO3Pool.Sum();

                // runningn is reused here as the nitrogen still present; a zero or negative total
                // ends the run before the 24th month.
                if (runningn <= 0)
                {
                    break;
                }

                //next month
                actualMonth = actualMonth.Next();
            }

            double combinedProportion = 1;
            // After the loop, dn and vo are reused as plain temporaries holding the leached
            // fraction of the 750 start amount, which is then applied to the urine amount.
            // Example: nuLeach 150 gives 0.2, so 100 urine leaches 20.
            dn = nuLeach / 750;
            vo = dn * combinedProportion;
            nUrineLeach = urinePerMonth * vo;

            
            // The enterprise factors then scale the loss: Leaching 0.5 and HardGraze 1 turn 20
            // into 10.
            nUrineLeach = (nUrineLeach) * (enterpriseFactorArgs.Leaching * enterpriseFactorArgs.HardGraze);

            if (aRDCDLeach > 0)
            {
                // The rate is read as the percentage of the leached amount that is saved. A rate
                // of 40 moves 4 of 10 into nSaveLeach and leaves 6 leached.
                dn = aRDCDLeach / 100;
                nSaveLeach = nSaveLeach + (nUrineLeach) * dn;
                
                nUrineLeach = nUrineLeach * (1 - dn);
            }
        }

        #endregion

        #region Code


        /// <summary>
        /// Get the proportion of a nutrient excreted in urine
        /// </summary>
        /// <param name="nutrient">Urine dung nutrient type</param>              
        /// <param name="nutrientDietConcentration">Input concentration of the urine nutrient in the diet</param>
        public static double GetProportionOfUrine(
            NutrientEnum nutrient,
            double nutrientDietConcentration)
        {         
            // N and S depend on nutrientDietConcentration, every other listed nutrient returns a
            // fixed value, and any value not listed throws.
            switch (nutrient)
            {
                case NutrientEnum.N:
                    // Example: 0.03 gives (11.9 × 3 + 29.9) / 100 = 0.656. The 0.8 cap applies
                    // from about 0.042 upward.
                    return Math.Min((11.9 * nutrientDietConcentration * 100 + 29.9) / 100, 0.8);
                case NutrientEnum.P:
                    return 0;
                case NutrientEnum.K:
                    return 0.88;
                case NutrientEnum.S:
                    // Example: 0.003 gives (0.003 − 0.00114) / 0.003 = 0.62. Concentrations at or
                    // below 0.00114 give 0, including zero, where the division yields negative
                    // infinity before Math.Max.
                    return Math.Max((nutrientDietConcentration - 0.00114) / nutrientDietConcentration, 0);
                case NutrientEnum.Ca:
                    return 0.04;
                case NutrientEnum.Mg:
                    return 0.13;
                case NutrientEnum.Na:
                    return 0.65;
                case NutrientEnum.H:
                    return 0;

                default:
                    throw new NotSupportedException("The Nutrient [" + nutrient.ToString() +"] is not supported for UrineModel.GetProportionOfUrine()");
            }                    
        }
        
        // Moves one month's nitrate pool down through the soil
        // nImmob and nLeach are the return outputs
        private void RaceTrack(
            MonthEnum raceMonth,
            int month,  
            double porvolRoots, 
            double nPV1c, double nPV2c, double nPV3c,
            double immobilisationRate,
            double ftemp,
            double availableWaterCapacity,
            double drainage,
            double uptake,
            ref MonthPool totalWaterMovement,
            ref MonthPool nO3Pool,
            ref MonthPool prevpropLeach,                         
            ref double nImmob, ref double nLeach)
        {
            // Within a cohort, immobilisation and uptake come off first, then drainage-driven
            // leaching is taken from what is left, and the pool keeps the remainder.
            double porevol = 0, proportionLeaching = 0;
           
            // Immobilisation is a fraction of the cohort scaled by the temperature factor; for
            // example, a pool of 10, rate 0.025 and ftemp 0.8 gives 0.2.
            nImmob = nO3Pool.Get(raceMonth) * immobilisationRate * ftemp;
            
            double nfin = nO3Pool.Get(raceMonth);

            nfin -= nImmob;

            nfin -= uptake;
            nfin = nfin.Round(7);

            // When uptake plus immobilisation exceed the pool, immobilisation absorbs the
            // shortfall so that uptake is met first; for example, pool 5, nImmob 0.5 and uptake 5
            // give nImmob 0. In this branch nothing leaches, and this month's drainage is not
            // added to the cohort's water movement.
            if (nfin < 0)
            {
                nImmob = nImmob + nfin;

                if (nImmob < 0.000001)
                {
                    nImmob = 0;
                }
                nfin = 0;
                nLeach = 0;

            }
            else
            {                
                //leaching                
                double prevtotwatermovement = totalWaterMovement.Get(raceMonth);

                // The first month counts half its drainage, matching the halved uptake demand and
                // transpiration deficit in that month.
                if (month == 1)
                {
                    //only half of the first month's drainage counts
                    prevtotwatermovement += drainage / 2; 
                }
                else
                {
                    prevtotwatermovement += drainage;
                }

                // This catches a pool of exactly zero after rounding, which leaves nothing to
                // leach.
                if (nfin <= 0)
                {
                    nfin = 0;
                    nLeach = 0;
                }
                else
                {
                    // The cohort's cumulative drainage becomes a pore volume. For example, 120 of
                    // drainage with an available water capacity of 100 gives 120 × 75 / 60 / 100 =
                    // 1.5.
                    porevol = prevtotwatermovement * 75 / 60 / availableWaterCapacity;
                    proportionLeaching = 
                        GetProportionLeaching(porevol, porvolRoots, nPV1c, nPV2c, nPV3c);
                    double prevPropLeach = prevpropLeach.Get(raceMonth);
                    // The leaching proportion is cumulative, so only its rise since the previous
                    // month is applied to the remaining nitrate; for example, 0.4 now after 0.1
                    // before leaches 0.3 of it.
                    nLeach = nfin * (proportionLeaching - 
                        prevPropLeach);

                    nfin -= nLeach;

                    if (nfin < 0)
                    {
                        nLeach = nLeach + nfin;
                        nfin = 0;
                    }

                    prevPropLeach = proportionLeaching;
                    if (porevol > nPV3c)
                    {
                        nLeach = nfin;
                        nfin = 0;
                    }
                    // Storing the proportion lets next month's call take only the further
                    // increase.
                    prevpropLeach.Set(raceMonth, prevPropLeach);
                }

                //Update leach month pools 
                totalWaterMovement.Set(raceMonth, prevtotwatermovement);
            }
                       
            // The remainder is written back whichever branch ran, so a cohort that reaches zero is
            // skipped by later racetrack calls.
            nO3Pool.Set(raceMonth, nfin);
        }

        /// <summary>
        /// Works out the month's uptake demand and splits the part the nitrate can meet across the
        /// three cohorts by size. The unmet part is reported through nH4Uptake, which the caller
        /// takes from ammonium. The nitrate pools themselves are reduced later, in RaceTrack, and
        /// the full demand is returned for aep.
        /// </summary>
        private double GetMonthlyUptakeAndAdjustPools(
            int month,
            double uptakeDistFactor,
            double moisture, //uptake adjustment for the transpiration deficit
            double uptake,
            ref double nH4Uptake,
            ref MonthPool n03Pool,
            ref MonthPool n03Uptake)
        {
            // Example: base 180, distribution factor 0.1 and adjustment 0.8 give 14.4, which is
            // halved to 7.2 in the first month. With 5 of nitrate, 5 is split across the cohorts
            // and 2.2 is unmet.
            double pastUptake = uptake * uptakeDistFactor * moisture;

            double passUptake = 0;

            if (month == 1)
            {
                pastUptake /= 2;
            }

            passUptake = pastUptake;

            double nitratePoolTotal = n03Pool.Sum();

            if (passUptake > nitratePoolTotal)
            {
                passUptake = nitratePoolTotal;
            }
            nH4Uptake = pastUptake - passUptake;

            if (nitratePoolTotal > 0)
            {
                foreach(MonthEnum monthEnum in n03Uptake.GetRange())
                {
                    // Each cohort's share is proportional to its pool: with cohorts of 1, 4 and 0
                    // and 5 met, the uptakes are 1, 4 and 0. An empty pool zeroes every share
                    // instead of dividing by zero.
                    n03Uptake.Set(monthEnum, passUptake * n03Pool.Get(monthEnum) / nitratePoolTotal);
                }
            }
            else
            {
                n03Uptake.Zero();
            }
            return pastUptake;
        }

        private void AddFertiliserToPool(
            double temperature,
            double factorTemperature,
            double addedNitrogen,
            ref double nH4Pool,
            ref MonthPool n03Pool)
        {
            // The fertiliser's nitrification uses the same first-month elapsed-time curve as
            // urine, at the calendar month's temperature.
            double runningn = GetAmmoniumNitrificationRate(MonthEnum.January, 
                temperature);

            // A share of 0.05 × factorTemperature of the fertiliser is removed before the split.
            // Example: 50 added with a factor of 1 and a rate of 0.6 gives 47.5, of which 28.5
            // goes to nitrate and 19 to ammonium.
            double testn = addedNitrogen * (1 - 0.05 * factorTemperature);
            double fxno3ln = testn * runningn;

            double nitratePoolTotal = n03Pool.Sum();
            // An empty nitrate pool puts all the new nitrate in the first cohort, because
            // CalculateMinAndProportion would divide by a zero total. Otherwise the nitrate is
            // spread in proportion to the existing cohorts through their Add.
            if (nitratePoolTotal == 0)
            {
                n03Pool.Add(MonthEnum.January, fxno3ln);
            }
            else
            {
                n03Pool.CalculateMinAndProportion(fxno3ln, n03Pool.Add);
            }

            nH4Pool += (testn - fxno3ln);
        }

        /// <summary>
        /// Returns the cumulative fraction of ammonium nitrified after a number of days at a
        /// constant daily rate, as 1 − (1 − rate)^days.
        /// </summary>
        private double GetAmmoniumNitrificationRate(MonthEnum month,
            double temperature)
        {
            double runningn = 0;
            // The daily rate is linear in temperature and floored at zero, so at or below about
            // 0.1 degrees nothing nitrifies. Example: 10 degrees gives 0.0703, and 15 days then
            // give 1 − 0.9297^15 ≈ 0.665.
            double mnpool = 0.0071 * temperature - 0.0007;

            if (mnpool <= 0)
                mnpool = 0;

            // The month argument only selects the day count: 15 for January, otherwise 15 +
            // ((int)month − 1) × 30.
            int pow = month == MonthEnum.January ? 15 : 15 + ((int)month - 1) * 30;

            runningn = Math.Pow((1 - (mnpool)), pow);
            runningn = 1 - runningn;

            // Values above 0.999 become exactly 1, so nitrification completes rather than leaving
            // a tiny ammonium tail.
            if (runningn > 0.999)
                runningn = 1;

            return runningn;
        }


        // Calculation of the leaching proportion of urine by checking the pore water volume against the root zone and the set points
        private double GetProportionLeaching(double porevol, 
            double porvolRoots, double nPV1c, double nPV2c, double nPV3c)
        {
            // The branches use increasing thresholds: roots zone, second, then first point
            // variable; below the first nothing leaches.
            if (porevol > porvolRoots)
            {
                return 1;
            }
            else if (porevol > nPV2c)
            {
                // Between nPV2c and the root-zone limit, the proportion rises linearly from _rNL2
                // along a line that would reach 1 at nPV3c. Example: nPV2c 1, nPV3c 3, _rNL2 0.2
                // and a pore volume of 1.5 give 0.2 + 0.25 × 0.8 = 0.4.
                return _rNL2 + ((porevol - nPV2c) / (nPV3c - nPV2c)) * (1 - _rNL2);
            }
            else if (porevol > nPV1c)
            {
                // From nPV1c to nPV2c the proportion rises linearly from 0 to _rNL2; with nPV1c
                // 0.1, nPV2c 1 and a pore volume of 0.55 it is 0.5 × 0.2 = 0.1. Because the
                // comparisons are strict, equal nPV1c and nPV2c never reach a zero divisor here.
                return ((porevol - nPV1c) / (nPV2c - nPV1c)) * _rNL2;               
            }
            else
            {
                return 0;
            } 
        }
      
        //totaldrainage (mm)
        private int GetStartDayOfLeaching(double totalDrainage)
        {
            // Less than 12 of drainage gives day 270. Otherwise the day falls with the log of
            // drainage: 100 gives −35 × ln 100 + 360 ≈ 198.8, which Convert.ToInt32 rounds to 199.
            return totalDrainage < 12 ?
                270 : Convert.ToInt32(-35 * Math.Log(totalDrainage) + 360);        
        }

        //totaldrainage
        private int GetEndDayOfLeaching(double totalDrainage)
        {
            // The end day grows exponentially with drainage and is capped at 345. For example,
            // 1000 gives 271 × e^0.082 ≈ 294.2 before rounding, and the cap applies from roughly
            // 2940 upward.
            return Math.Min((271 * Math.Exp(0.000082 * totalDrainage)).Round(), 345);
        }

        /// <summary>
        /// Stony takes precedence over shallow in both branches. Border-dyke blocks get 2, 1.7 or
        /// 1.25, and other blocks get 1.6, 1.5 or 1, for stony, shallow and other soils
        /// respectively.
        /// </summary>
        private double GetNitrogenLossBlockBorderFactor(bool isBorderDyke, bool isStony, bool isShallow)
        {
	        if (isBorderDyke == true)
            {
		        // Border Dyke
                if (isStony)
                {
			        return 2;
		        }
                else if (isShallow)
                {
			        return 1.7;
                }
		        //For all other soils
                else
                {
			        return 1.25;
		        }

	 
	        }
            else
            {
		        // Other blocktypes (not border-dyke)
                if (isStony)
                {
				    return 1.6;
		        }
                else if (isShallow)
                {
			        return 1.5;
		        }
		        //For all other soils
                else
                {
			        return 1;
		        }
	        }
        }

        /// <summary>
        /// Set the urine loss factors for a month
        /// </summary>
        /// <param name="monthApplied">Month the urine was applied</param>
        /// <param name="soilMoisture">Soil moisture for the month applied</param>
        /// <param name="soilWater">Soil water content structure</param>
        /// <param name="climate">Climate structure</param>
        /// <param name="hasIrrigation">True if urine falls on an irrigated block</param>
        private void MonthUrineNLossesBTCfactors(MonthEnum monthApplied, 
            double soilMoisture, SoilWaterContentArgs soilWater, ClimateData climate, bool hasIrrigation)
        {	
            // Fitted coefficients: a, b, d, e and g feed nPV1; n, o, p and q feed nPV3; k and m
            // derive nPV2 from nPV3.
            double
                a = 0.0662649949,
                b = 27.81002974,
                d = -25.26255652,
                e = -0.772070139,
                g = -1464.036794,
                k = 0.06177702,
                m = 0.5380788,
                n = 3.85111,
                o = 0.003552,        //Mulitplier for rainfall
                p = -0.013112,        //Mulitplier for water holding capacity
                q = -0.107572;    //Mulitplier for temperature

            //Monthly factors for non-irrigated (false) and irrigated (true) soils
            Dictionary<bool, MonthDataDouble> PndIrrigFactor = new Dictionary<bool, MonthDataDouble>();
            // Each irrigation state has twelve monthly values, and only the entry for the applied
            // month is read, in the _rNL2 exponent.
            PndIrrigFactor.Add(false, new MonthDataDouble(new double[] { 0.033739, -0.28399, 0.264638, 0.124437, 0.299038, -0.45568, -0.4116, 0.152421, -0.11432, 0.339188, 0.241588, 0.037365 }));
            PndIrrigFactor.Add(true, new MonthDataDouble(new double[] { -0.23402, -0.73035, -0.08988, -0.12541, -0.05237, -0.65071, -0.54218, -0.09513, -0.43191, -0.20257, -0.35045, -0.49951 }));

            // Every _AVwat value is negative and is divided by nPV2, so a larger nPV2 raises
            // _rNL2.
            Dictionary<bool, MonthDataDouble> _AVwat = new Dictionary<bool, MonthDataDouble>();
            _AVwat.Add(false, new MonthDataDouble(new double[] { -1.42475, -1.11651, -1.23959, -1.28851, -1.34237, -1.14309, -1.20279, -1.42692, -1.40918, -1.32793, -1.2549, -1.15839 }));
            _AVwat.Add(true, new MonthDataDouble(new double[] { -0.7767, -0.54319, -0.56532, -0.56259, -0.6098, -0.7895, -0.90025, -0.74947, -0.82402, -0.50982, -0.53884, -0.59416 }));

	        double SoMoisture;

            // Soil moisture is scaled with the plain difference, so that the wilting point maps to
            // 0 and field capacity to 1; only afterwards is the capacity multiplied by 1.25 for
            // nPV3 and RaceTrack. Example: field capacity 0.4, wilting point 0.2 and moisture 0.3
            // give SoMoisture 0.5 and a capacity of 0.25. Equal field capacity and wilting point
            // make SoMoisture infinite or NaN.
            _potentialAvailableWater = (soilWater.FieldCapacity - soilWater.WiltingPoint);            
            SoMoisture = (soilMoisture - soilWater.WiltingPoint) / _potentialAvailableWater;
            _potentialAvailableWater = _potentialAvailableWater * 1.25;

            //Average of climate figures
	        double rainfall100 = 0, AvDayTemp = 0, temp = 0;

            //For next six months from month applied
	        for (MonthEnum i = monthApplied, io = monthApplied.Add(6); i != io; i = i.Next())
	        {
		        //Monthly temperature
                temp = climate.MonthlyTemperature[i];
		        // Rainfall is summed over the months into a total, while temperature is averaged
		        // afterwards by dividing by 6.
		        AvDayTemp = AvDayTemp + temp;

		        //Monthly rain
		        rainfall100 = rainfall100 + climate.MonthlyRainFall[i];
	        }

	        //average day temp
	        AvDayTemp = (AvDayTemp / 6);

            // Both a higher SoMoisture (d is negative, so the denominator shrinks) and a higher
            // mean annual rainfall (g is negative) raise nPV1, which is then floored at 0.02.
            _nPV1 = a + Math.Exp(e + (g / (double)climate.MeanAnnualRainFall)) + (1 / (b + d * SoMoisture));
	          
            if (_nPV1 < 0.02)
            {
                _nPV1 = 0.02;
            }

            // nPV3 rises with the six-month rainfall total and falls with the scaled capacity and
            // the average temperature. The floor of 1 also keeps porvolRoots at 40/75 or more.
            _nPV3 = n + (o * rainfall100) + (p * _potentialAvailableWater) + (q * AvDayTemp);
            if (_nPV3 < 1)
            {
                _nPV3 = 1;
            }

            // nPV2 follows nPV3 but is kept at most 0.8 × nPV3; if it would fall below nPV1, it
            // moves to the midpoint between nPV1 and nPV3. Example: nPV3 2 gives 0.0618 + 0.538 ×
            // 2 ≈ 1.14, under the cap of 1.6.
            _nPV2 = k + (m * _nPV3);
            if (_nPV2 > 0.8 * _nPV3)
            {
                _nPV2 = 0.8 * _nPV3;
            }
            else if (_nPV2 < _nPV1)
            {
                _nPV2 = _nPV1 + 0.5 * (_nPV3 - _nPV1);
            }

            // _rNL2 is the leaching proportion that GetProportionLeaching reaches at nPV2, and it
            // is kept between 0.05 and 1.
            _rNL2 = Math.Exp(PndIrrigFactor[hasIrrigation][monthApplied] + _AVwat[hasIrrigation][monthApplied] / _nPV2);
            _rNL2 = Math.Min(1, _rNL2);
            _rNL2 = Math.Max(0.05, _rNL2);
        }

        /// <summary>
        /// Copies the point variables from the last MonthUrineNLossesBTCfactors call into the
        /// caller's locals; the month argument does not alter them.
        /// </summary>
        private void OffsetChangeInWinterShift (MonthEnum month,
            ref double nPVC1c,
            ref double nPVC2c,
            ref double nPVC3c)
        {
            nPVC1c = _nPV1;
            nPVC2c = _nPV2;
            nPVC3c = _nPV3;
        }

        #endregion

    }
}
