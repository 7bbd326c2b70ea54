using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm.Geographic.NZ.Atmospheric;
using TalbeVio.Generic;
using TalbeVio.Schema;
using TalbeVio.Reports;

namespace TalbeVio.Model
{
    class RiparianNutrientBudget
    {
        public double PhosphorusRemoved;
        public double PhosphorusSettled;
        public double PhosphorusInfiltration;
        public double PhosphorusAdsorption;
        public double PhosphorusYield;
    }

    class RiparianModel
    {
       

        private readonly BaseRiparianStripFeatureType _grassFilterStrip;
        private readonly RiparianConditionEnum       _conditionOfRiparian;
        /// <summary>
        /// Share of runoff that stays in channels; CalculateF2 uses 1 minus this as the part
        /// reaching the strip. The Unspecified key is absent, so callers must check for it first.
        /// </summary>
        static readonly Dictionary<RiparianRunoffEnum, double> _channelRunOff = new Dictionary<RiparianRunoffEnum, double>() { {RiparianRunoffEnum.All, 1},  { RiparianRunoffEnum.Most, 0.75}, { RiparianRunoffEnum.Half, 0.5}, { RiparianRunoffEnum.Abit, 0.25}, { RiparianRunoffEnum.None, 0} };
        static readonly Dictionary<RiparianConditionEnum, double>  _condition    = new Dictionary<RiparianConditionEnum, double>() { {RiparianConditionEnum.Rankfragileorclumpygrass,  0.1},  { RiparianConditionEnum.Densehealthygrass, 0.5},             { RiparianConditionEnum.Grassthentreesshrubsflax, 0.7},                      { RiparianConditionEnum.Treesshrubsflax, 0.4} };
        /// <summary>
        /// Manning roughness used for flow depth; an Unspecified condition falls back to Tussock
        /// when depth is worked out.
        /// </summary>
        static readonly Dictionary<RiparianConditionEnum, double>  _mannings     = new Dictionary<RiparianConditionEnum, double>() { {RiparianConditionEnum.Rankfragileorclumpygrass, 24}, { RiparianConditionEnum.Densehealthygrass, 0.14},            { RiparianConditionEnum.Grassthentreesshrubsflax, 0.44},                     { RiparianConditionEnum.Treesshrubsflax, 34} };
        static readonly Dictionary<EntryConditionEnum, double>     _slopeEntry   = new Dictionary<EntryConditionEnum, double>() { {EntryConditionEnum.Bottomofhillflatentry,    1}, { EntryConditionEnum.Bottomofhill, 0.75},              { EntryConditionEnum.Onhillside, 0.25}};
        /// <summary>
        /// Indexed by the rain category from MetOfficeData; the two highest categories give no
        /// adsorption.
        /// </summary>
        static readonly double[]                                  _rainAdsorption = { 0.5, 0.25, 0.1, 0, 0 };

        RiparianNutrientBudget _budget;
        public RiparianNutrientBudget Budget
        {
            get
            {
                if (_budget == null)
                    _budget = new RiparianNutrientBudget();
                return _budget;
            }
        }
        

        /// <summary>
        /// Grass filter strips have no condition input and are modelled as Tussock.
        /// </summary>
        public RiparianModel(GrassFilterStripType filterStrip) {
            _grassFilterStrip = filterStrip;
            _conditionOfRiparian = RiparianConditionEnum.Rankfragileorclumpygrass;
        }

        public RiparianModel(RiparianStripFeatureType riparian) {
            _grassFilterStrip = riparian;
            _conditionOfRiparian = riparian.Condition;
        }

        public ParametersSectionReportType CreateParameterReport(String title="Riparian strips") {
            ParametersSectionReportType report = new ParametersSectionReportType() { Title = title };
            ParameterReportBuilder builder = new ParameterReportBuilder();

            String stripName = GetFormattedStripName();
            report.Add(builder.CreateItem(String.Format("Catchment area supplying {0} strip",stripName), TalbeVio.Schema.ReportUnitEnum.Percent, ((PhysicalStructureType)_grassFilterStrip).Area_ha));
            report.Add(builder.CreateItem(String.Format("Length of riparian strip"),                     TalbeVio.Schema.DistanceUnitEnum.Metres,   _grassFilterStrip.StripLength));
            report.Add(builder.CreateItem(String.Format("Width of {0} strip (downlength slope)", stripName), TalbeVio.Schema.DistanceUnitEnum.Metres,   _grassFilterStrip.PathLength));
            // Valley width is only reported when no drainage percentage is given, matching the
            // choice in CalculateAreaDrainedThrough.
            if ((_grassFilterStrip.SurfaceDrainagePercentage == 0) && (_grassFilterStrip.ValleyWidth > 0)) {
                report.Add(builder.CreateItem(String.Format("Width of valley", stripName), TalbeVio.Schema.DistanceUnitEnum.Metres, _grassFilterStrip.ValleyWidth)); 
            }
            else {
                report.Add(builder.CreateItem(String.Format("Percentage of surface flow that drains through {0} strip", stripName), _grassFilterStrip.SurfaceDrainagePercentage));
            }

            // The branch order matches CalculateF2 only partly: here RunoffPassPercentage wins,
            // while CalculateF2 checks it last.
            if (_grassFilterStrip.RunoffPassPercentage > 0) {
                report.Add(builder.CreateItem(String.Format("Percentage of runoff that is intercepted by {0} strip", stripName), _grassFilterStrip.RunoffPassPercentage));
            } 
            else if (_grassFilterStrip.RunoffChannels != RiparianRunoffEnum.Undefined) {
                report.Add(builder.CreateItem("Amount of runoff carried by channels ",  _grassFilterStrip.RunoffChannels));
            }
            else if (_grassFilterStrip.DryChannels != RiparianDryChannelsEnum.Notused) {
                report.Add(builder.CreateItem("Visibility of channels through paddock in dry weather", _grassFilterStrip.DryChannels));
            }
            else if (_grassFilterStrip.ConditionByPass) {
                report.Add(builder.CreateNamedItem("Runoff is based on the strip condition"));
            }

            report.Add(builder.CreateItem(String.Format("Percentage of length of {0} strip that ponds water", stripName), _grassFilterStrip.PondWaterUpslopePercentage));            
            report.Add(builder.CreateItem(String.Format("Age of {0} strip", stripName), _grassFilterStrip.StripAge));
            report.Add(builder.CreateItem(String.Format("Entry condition", stripName), _grassFilterStrip.EntryCondition));
            if (_conditionOfRiparian != RiparianConditionEnum.Undefined) {
                report.Add(builder.CreateItem(String.Format("Riparian strip type and condition"), _conditionOfRiparian));
            }
            return report;
        }

        public void CreateRiparianOtherValues(BlockOtherValuesReportType report) {
            if (Budget.PhosphorusRemoved > 0) {
               
                report.AddValue("PRemovedByStrip", "P remove by riparian (kg P)", Budget.PhosphorusRemoved.Round().ToString("0"));
                // PhosphorusYield is positive here because any removal implies at least one runoff
                // day added to it.
                double filterStripEfficiency = (Budget.PhosphorusRemoved / Budget.PhosphorusYield * 100).Round();                
                report.AddSubValue("FilterStripEfficiency", "Filter strip efficiency (%)", filterStripEfficiency < 1 ? "< 1" : filterStripEfficiency.ToString());

                double denominator = (Budget.PhosphorusSettled+Budget.PhosphorusInfiltration+Budget.PhosphorusAdsorption);
                if (denominator > 0) {
                    report.AddSubValue("PRemovedBySettlingPercentage",      "% by settling", (Budget.PhosphorusSettled / denominator * 100).Round().ToString("0"));
                    report.AddSubValue("PRemovedByInfiltrationPercentage",  "% by infiltration", (Budget.PhosphorusInfiltration/denominator * 100).Round().ToString("0"));
                    report.AddSubValue("PRemovedBySorptionPercentage",      "% by sorption", (Budget.PhosphorusAdsorption/denominator * 100).Round().ToString("0"));
                }
            
            }
        }

        /// <summary>
        /// proportionOfBlock is a percentage (100 = whole block). Budget fields add to earlier
        /// runs, so each instance must be calculated once.
        /// </summary>
        public void Calculate(TalbeVio.Farm.Block.BaseBlock source, double proportionOfBlock) {
            // Without runoff the P concentration below would divide by zero, so nothing is
            // calculated.
            if (source.WaterRunOff <= 0) return;

            // fP is runoff P per unit runoff water, scaled by 100.
            double fP = source.Budget.WaterRunOff[NutrientEnum.P].Value / source.WaterRunOff * 100.0;
            double A = CalculateAreaDrainedThrough();
            double F2 = CalculateF2();

            double PercUplength = _grassFilterStrip.PondWaterUpslopePercentage / 100.0;
            double OD = PercUplength * _grassFilterStrip.StripLength;
            double den = 2.450442269800039;
            // Upper limit on water volume for adsorption, used only with Abrupt entry.
            double Maxwater = 8000 * OD * _grassFilterStrip.PathLength * den;

            if (F2 > 0) {
                
                int rainCategory = MetOfficeData.GetRainAdsorptionCategory(source.Climate.MeanAnnualRainFall);
                double macroporosity = source.Soil.ReadSoilData( Farm.Block.Soil.SoilDataEnum.soiMacroporosity);

                // Macroporosity grows with strip age: age 1 gives 0.9396, age 10 about 1.536. An
                // age of 0 gives Log of 0, which is negative infinity.
                macroporosity *= 0.2591 * Math.Log(_grassFilterStrip.StripAge) + 0.9396;

                double soilTreat = 1;

                // Poorly drained profiles with a water table get half the pore volume.
                if ((int) source.GetCurrentProfileDrainageClass() > 2 && source.Soil.Drainage.WaterTablePresent) {
                    soilTreat = 0.5;
                }

                double poreVolume = macroporosity / 100.0 * soilTreat * OD * _grassFilterStrip.PathLength;

                double iang = TalbeVio.Farm.Geographic.SlopeData.GetAVS(source.Topography) * _slopeEntry[_grassFilterStrip.EntryCondition];
                double islope = Math.Tan(iang * Math.PI / 180.0);

                double T = 0;
                double volQ = 0;
                double vel = 0;
                double depth = 0;
                double Vaver = 0;
                double VolFlood = 0;
                double deep = 0, minimum = 0, filt = 0;
                double flood1 = 0, flood2 = 0, tot = 0, vol1 = 0;
                double sum = 0;
                double colT = 0, colP = 0;
                double k1 = 0, db = 0;

                // Uses only the second year of the daily series, days 365 to 729.
                for(int i = DataConstants.DaysInYear; i < Generic.Calendar.CropYearData.CROP_YEAR_DAYS; ++i) {

                    // Both values must be positive: zero runoff adds nothing, and zero rain would
                    // make T divide by zero.
                    if (source.SurfaceRunOff[i] > 0 && source.DailyRainFall[i] > 0) {//Goes to zero if no runoff//divided by zero if rainFall is zero
                        // Event duration in hours scales with the square root of the runoff ratio,
                        // e.g. ratio 0.25 gives 12 hours.
                        T = 24 * Math.Sqrt((source.SurfaceRunOff[i] / source.DailyRainFall[i]));
                        volQ = source.SurfaceRunOff[i] / 1000 * ((PhysicalStructureType)_grassFilterStrip).Area_ha * 10000;
                        sum = A * F2 * volQ;
                        Vaver = A * F2 * volQ / (T * 3600 * 24 * OD);

                        if (_conditionOfRiparian == RiparianConditionEnum.Undefined) {
                            // Depth comes from Manning's equation: (n * v / sqrt(slope))^0.6.
                            depth = Math.Pow(_mannings[RiparianConditionEnum.Rankfragileorclumpygrass] * Vaver / Math.Sqrt(islope), 0.6);
                        }
                        else {
                            depth = Math.Pow(_mannings[_conditionOfRiparian] * Vaver / Math.Sqrt(islope), 0.6);
                        }

                        vel = depth * OD * _grassFilterStrip.PathLength;
                        deep = depth * (depth / islope) * OD / 2;
                        // The smaller of the two volume terms sets the volume the flow passes
                        // through.
                        if (deep > vel) {
                            minimum = 2.0 * vel;
                        }
                        else {
                            minimum = deep + vel;
                        }
                        filt = sum / minimum;

                        double colM = sum * fP;
                        // Settling has a fast pool (25%) and a slow pool (75%) with different
                        // decay rates per filtration distance.
                        flood1 = colM * (0.25 * (1 - Math.Exp(-2.803 * filt / depth)) + 0.75 * (1 - Math.Exp(-0.0555 * filt / depth)));

                        if (_grassFilterStrip.EntryCondition == EntryConditionEnum.Onhillside) {
                            vol1 = fP / 2 * 0.5 * Math.Exp(-2.803 * filt / depth);

                            tot = Math.Min(poreVolume, sum) * vol1;
                            // flood2 and VolFlood hold this day's values only.
                            flood2 = tot;
                            vol1 = fP / 2 * 1.5 * Math.Exp(-0.0555 * filt / depth);
                            tot = Math.Min(poreVolume, sum) * vol1;
                            flood2 += tot;
                            vol1 = sum * vol1 - tot;
                            colT = Math.Min(vol1, Maxwater) * _rainAdsorption[rainCategory];
                            VolFlood = colT;
                        }

                        db = flood1 + flood2 + VolFlood;

                        colP = volQ * fP;
                        // Removal is capped at 80% of the intercepted P: everything is scaled down
                        // to that when db passes it.
                        if (db > colM * 0.8) {
                            k1 = colM * 0.8 / db;
                            flood1 *= k1;
                            flood2 *= k1;
                            VolFlood *= k1;
                        }

                        Budget.PhosphorusSettled += flood1;
                        Budget.PhosphorusInfiltration += flood2;
                        Budget.PhosphorusAdsorption += VolFlood;
                        Budget.PhosphorusYield += colP;
                    }
                }

                // Converted to kg P here; unlike the parts below, it is not divided by the block
                // proportion.
                Budget.PhosphorusRemoved += (Budget.PhosphorusSettled + Budget.PhosphorusInfiltration + Budget.PhosphorusAdsorption) / 1000.0;

                // Divides by 1000 and by the block fraction, so a 50% proportion doubles each
                // value, scaling it up to the whole block.
                Budget.PhosphorusSettled        /= 1000d * proportionOfBlock / 100d;
                Budget.PhosphorusInfiltration   /= 1000d * proportionOfBlock / 100d;
                Budget.PhosphorusAdsorption     /= 1000d * proportionOfBlock / 100d;
                Budget.PhosphorusYield          /= 1000d * proportionOfBlock / 100d;

            }
        }



        public void Calculate(TalbeVio.Farm.Block.BaseBlock source) {
            Calculate(source, 100);
        }


        private String GetFormattedStripName() {
            var stripName = _grassFilterStrip.GetFriendlyName();
            return String.Format("{0}", stripName.ToLower());
        }

        private double CalculateAreaDrainedThrough() {
            if (_grassFilterStrip.SurfaceDrainagePercentage > 0) {
                return _grassFilterStrip.SurfaceDrainagePercentage / 100.0;
            }
            else {
                // With no drainage percentage, strip length over valley width is used, capped at
                // 1; a valley width of 0 gives infinity, which the cap turns into 1.
                return Math.Min((double)_grassFilterStrip.StripLength / _grassFilterStrip.ValleyWidth, 1);
            }
        }

        /// <summary>
        /// F2 is the fraction of runoff that passes through the strip. Explicit channel runoff
        /// wins, then dry-weather channel visibility, then strip condition, and finally the given
        /// percentage.
        /// </summary>
        private double CalculateF2() {
            if (_grassFilterStrip.RunoffChannels != RiparianRunoffEnum.Undefined) {
                return 1 - _channelRunOff[_grassFilterStrip.RunoffChannels];
            }
            else if (_grassFilterStrip.DryChannels == RiparianDryChannelsEnum.No) {
                return 0.25;
            }
            else if (_grassFilterStrip.DryChannels == RiparianDryChannelsEnum.Yes) {
                return 0.75;
            }
            else if (_grassFilterStrip.ConditionByPass) {
                // An Unspecified condition is not in _condition, so the lookup throws.
                return 1 - _condition[_conditionOfRiparian];
            }

            return _grassFilterStrip.RunoffPassPercentage / 100.0;
        }
    }

}
