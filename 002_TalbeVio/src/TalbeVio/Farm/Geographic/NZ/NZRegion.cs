/*
 * Supplies New Zealand climate defaults for a farm region: per-town monthly tables of sunshine,
 * temperature and rainfall share, and rules that fill in a ClimateData object. Each monthly lookup
 * first checks _nearestTown. When it is NearestTownEnum.Undefined, the concrete subclass supplies
 * region-level values through the abstract methods; otherwise the static tables in the nested
 * NearestTown class are read. ApplyClimateSeasonal and ApplyClimatePET change only fields still at
 * their Usedefault values, except that a positive measured annual PET always replaces the PET
 * category. ApplyClimateMonthlyMet needs MeanAnnualRainFall set: it writes MonthlyRainFall for
 * each month, then adds a day-by-day PET sum into MonthlyPET.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Schema;
using TalbeVio.Farm.Geographic.NZ.Atmospheric;

namespace TalbeVio.Farm.Geographic.NZ
{
    /// <summary>
    /// Base class for the New Zealand regions. A subclass supplies the region's own temperature,
    /// sunshine, rain proportions, PET and seasonality defaults, and may set InSouthIsland; this
    /// class picks between those and the nearest-town tables.
    /// </summary>
    internal abstract class NZRegion : GeographicRegion
    {
        /// <summary>
        /// Stays at its default value until SetNearestTown is called. Every town lookup below
        /// passes this value straight into the NearestTown dictionaries, so any value other than
        /// Undefined must have an entry in all three tables or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        protected NearestTownEnum _nearestTown;

        /// <summary>
        /// Fixed at 40 for every NZ region unless a subclass overrides it again; nothing here
        /// varies it by town or climate.
        /// </summary>
        public override int AEC
        {
            get { return 40; }
        }

        /// <summary>
        /// Tied directly to InSouthIsland, so only subclasses that override that property to true
        /// opt in.
        /// </summary>
        public override bool FactorAdditionalUrineUptake()
        {
            return this.InSouthIsland;
        }

        /// <summary>
        /// Is this region in the south island?
        /// </summary>
        protected virtual bool InSouthIsland
        {
            // The base default is false, so a subclass counts as South Island only by overriding
            // this. Besides FactorAdditionalUrineUptake, it also changes how Nonetoweak rainfall
            // seasonality is handled in ApplyClimateMonthlyMet.
            get { return false; }
        }

        /// <summary>
        /// The result depends only on runoff: rain and topography are accepted to match the base
        /// signature but are not read here.
        /// </summary>
        public override Generic.Calendar.MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, Generic.Calendar.MonthDataDouble runoff)
        {
            // Starting every month at false means any month that runoff has no entry for is
            // reported as low risk.
            Generic.Calendar.MonthData<bool> highRisk = new Generic.Calendar.MonthData<bool>(false);
            foreach (KeyValuePair<MonthEnum, double> month in runoff)
            {
                // The comparison is strictly greater than 10, so a month with runoff of exactly 10
                // stays false and 10.1 becomes true.
                highRisk[month.Key] = month.Value>10;
            }
            return highRisk;

        }


        /// <summary>
        /// Holds the per-town monthly climate tables as static dictionaries. They are built once
        /// when the type is first used and shared by every region instance; the shown code only
        /// reads them.
        /// </summary>
        protected internal class NearestTown
        {
            /// <summary>
            /// Each row gives twelve monthly sunshine values for one town, passed to
            /// MonthDataDouble as an array and later read back by MonthEnum.
            /// </summary>
            private static Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble> _sunshine = new Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble>
            {
				{ NearestTownEnum.Auckland, new Generic.Calendar.MonthDataDouble(new double[]{212, 201, 197, 155, 140, 123, 137, 159, 162, 182, 187, 219}) },
				{ NearestTownEnum.Christchurch, new Generic.Calendar.MonthDataDouble(new double[]{227, 182, 158, 144, 139, 110, 134, 144, 154, 175, 192, 209}) },
				{ NearestTownEnum.Dunedin, new Generic.Calendar.MonthDataDouble(new double[]{229, 201, 180, 162, 142, 111, 140, 144, 149, 181, 187, 225}) },
				{ NearestTownEnum.Gisborne, new Generic.Calendar.MonthDataDouble(new double[]{253, 211, 197, 175, 164, 132, 152, 161, 164, 201, 215, 232}) },
				{ NearestTownEnum.Greymouth, new Generic.Calendar.MonthDataDouble(new double[]{231, 199, 185, 164, 131, 103, 121, 138, 145, 176, 197, 221}) },
				{ NearestTownEnum.Hamilton, new Generic.Calendar.MonthDataDouble(new double[]{241, 205, 191, 167, 148, 116, 132, 148, 149, 187, 202, 221}) },
				{ NearestTownEnum.Invercargill, new Generic.Calendar.MonthDataDouble(new double[]{241, 201, 185, 156, 148, 124, 130, 154, 173, 210, 215, 234}) },
				{ NearestTownEnum.Kaitaia, new Generic.Calendar.MonthDataDouble(new double[]{227, 200, 176, 157, 129, 99, 120, 129, 140, 183, 194, 211}) },
				{ NearestTownEnum.Masterton, new Generic.Calendar.MonthDataDouble(new double[]{244, 223, 202, 173, 144, 118, 134, 154, 160, 190, 204, 228}) },
				{ NearestTownEnum.NewPlymouth, new Generic.Calendar.MonthDataDouble(new double[]{242, 201, 193, 163, 153, 124, 138, 159, 172, 208, 213, 232}) },
				{ NearestTownEnum.Palmerston, new Generic.Calendar.MonthDataDouble(new double[]{243, 215, 188, 155, 125, 101, 121, 136, 145, 183, 206, 221}) },
				{ NearestTownEnum.Queenstown, new Generic.Calendar.MonthDataDouble(new double[]{208, 190, 170, 139, 105, 84, 103, 117, 120, 147, 171, 181}) },
				{ NearestTownEnum.Rotorua, new Generic.Calendar.MonthDataDouble(new double[]{231, 203, 167, 147, 121, 96, 107, 122, 141, 186, 197, 213}) },
				{ NearestTownEnum.Taihape, new Generic.Calendar.MonthDataDouble(new double[]{246, 209, 191, 155, 128, 98, 117, 136, 156, 193, 210, 226}) },
				{ NearestTownEnum.Taupo, new Generic.Calendar.MonthDataDouble(new double[]{266, 229, 212, 188, 173, 143, 157, 171, 186, 212, 225, 245}) },
				{ NearestTownEnum.Tauranga, new Generic.Calendar.MonthDataDouble(new double[]{256, 224, 224, 193, 177, 152, 159, 184, 183, 225, 228, 254}) },
				{ NearestTownEnum.Timaru, new Generic.Calendar.MonthDataDouble(new double[]{212, 189, 164, 143, 113, 102, 123, 127, 141, 160, 174, 191}) },
				{ NearestTownEnum.WaiInTemucoU01851, new Generic.Calendar.MonthDataDouble(new double[]{231, 195, 179, 164, 141, 120, 133, 149, 167, 201, 203, 209}) },
				{ NearestTownEnum.Wairoa, new Generic.Calendar.MonthDataDouble(new double[]{211, 184, 170, 142, 116, 102, 121, 137, 142, 158, 182, 194}) },
				{ NearestTownEnum.Waitangi, new Generic.Calendar.MonthDataDouble(new double[]{230, 196, 183, 161, 142, 119, 124, 148, 165, 198, 215, 221}) },
				{ NearestTownEnum.Whanganui, new Generic.Calendar.MonthDataDouble(new double[]{180, 168, 147, 120, 89, 68, 75, 110, 123, 143, 156, 166}) },
				{ NearestTownEnum.Wellington, new Generic.Calendar.MonthDataDouble(new double[]{256, 233, 203, 159, 131, 97, 109, 150, 175, 199, 229, 240}) },
				{ NearestTownEnum.Westport, new Generic.Calendar.MonthDataDouble(new double[]{185, 168, 150, 140, 126, 118, 118, 134, 150, 173, 184, 181}) },
				{ NearestTownEnum.Whakatane, new Generic.Calendar.MonthDataDouble(new double[]{196, 179, 156, 118, 85, 64, 68, 112, 137, 170, 192, 184}) },
				{ NearestTownEnum.Whangarei, new Generic.Calendar.MonthDataDouble(new double[]{228, 206, 189, 141, 91, 75, 87, 121, 158, 189, 208, 227}) },
				{ NearestTownEnum.Whenuapai, new Generic.Calendar.MonthDataDouble(new double[]{228, 213, 193, 153, 112, 83, 93, 146, 165, 192, 213, 220}) },
				{ NearestTownEnum.Whitiou1445, new Generic.Calendar.MonthDataDouble(new double[]{196, 179, 156, 118, 85, 64, 68, 112, 137, 170, 192, 184}) },
				{ NearestTownEnum.WhitiNorthHeliport, new Generic.Calendar.MonthDataDouble(new double[]{178, 153, 140, 121, 100, 86, 101, 114, 129, 147, 161, 169}) },
				{ NearestTownEnum.Winton, new Generic.Calendar.MonthDataDouble(new double[]{180, 165, 136, 110, 80, 76, 91, 119, 134, 155, 176, 186}) },
				{ NearestTownEnum.Woodville, new Generic.Calendar.MonthDataDouble(new double[]{179, 143, 122, 99, 79, 63, 75, 93, 106, 136, 152, 162}) },
            };
            /// <summary>
            /// Monthly mean temperatures per town. GetMonthlyMeanTemperature returns these directly
            /// when a nearest town is set and latitude is not positive.
            /// </summary>
            private static Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble> _temperatures = new Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble>
            {
				{ NearestTownEnum.Auckland, new Generic.Calendar.MonthDataDouble(new double[]{19.7, 20.0, 18.6, 16.9, 14.8, 12.7, 12.2, 12.1, 13.1, 14.5, 15.8, 17.9}) },
				{ NearestTownEnum.Christchurch, new Generic.Calendar.MonthDataDouble(new double[]{19.9, 20.0, 19.0, 16.5, 14.0, 12.2, 11.2, 11.7, 12.9, 14.3, 16.4, 18.2}) },
				{ NearestTownEnum.Dunedin, new Generic.Calendar.MonthDataDouble(new double[]{19.3, 19.8, 18.5, 16.2, 13.7, 11.6, 10.8, 11.3, 12.6, 14.1, 15.8, 17.8}) },
				{ NearestTownEnum.Gisborne, new Generic.Calendar.MonthDataDouble(new double[]{19.2, 19.2, 17.9, 15.4, 12.5, 10.4, 9.7, 10.5, 12.1, 13.6, 15.6, 17.5}) },
				{ NearestTownEnum.Greymouth, new Generic.Calendar.MonthDataDouble(new double[]{18.3, 18.7, 17.1, 14.5, 11.6, 9.4, 8.7, 9.8, 11.4, 13.1, 15.0, 16.8}) },
				{ NearestTownEnum.Hamilton, new Generic.Calendar.MonthDataDouble(new double[]{17.8, 17.9, 16.4, 13.5, 10.5, 8.4, 7.6, 8.7, 10.4, 12.3, 14.3, 16.1}) },
				{ NearestTownEnum.Invercargill, new Generic.Calendar.MonthDataDouble(new double[]{19.2, 18.9, 17.4, 14.8, 12.0, 10.0, 9.3, 10.2, 11.8, 13.8, 15.9, 17.8}) },
				{ NearestTownEnum.Kaitaia, new Generic.Calendar.MonthDataDouble(new double[]{17.4, 17.5, 15.6, 12.5, 9.6, 7.6, 6.7, 7.6, 9.4, 11.5, 13.6, 15.7}) },
				{ NearestTownEnum.Masterton, new Generic.Calendar.MonthDataDouble(new double[]{17.7, 17.9, 16.9, 14.7, 12.1, 10.3, 9.4, 10.1, 11.5, 12.7, 14.4, 16.1}) },
				{ NearestTownEnum.NewPlymouth, new Generic.Calendar.MonthDataDouble(new double[]{19.5, 19.3, 17.7, 15.1, 12.1, 9.7, 9.3, 10.0, 12.0, 14.3, 16.1, 18.2}) },
				{ NearestTownEnum.Palmerston, new Generic.Calendar.MonthDataDouble(new double[]{18.2, 18.3, 17.1, 14.7, 12.3, 10.2, 9.4, 10.0, 11.7, 13.3, 14.9, 16.7}) },
				{ NearestTownEnum.Queenstown, new Generic.Calendar.MonthDataDouble(new double[]{17.9, 18.2, 16.6, 14.1, 11.3, 9.2, 8.6, 9.3, 11.0, 12.7, 14.3, 16.3}) },
				{ NearestTownEnum.Rotorua, new Generic.Calendar.MonthDataDouble(new double[]{17.8, 17.6, 16.1, 13.3, 10.4, 8.2, 7.5, 8.4, 10.3, 12.1, 14.0, 16.1}) },
				{ NearestTownEnum.Taihape, new Generic.Calendar.MonthDataDouble(new double[]{16.9, 17.1, 15.8, 13.8, 11.5, 9.5, 8.8, 9.2, 10.6, 12.0, 13.4, 15.3}) },
				{ NearestTownEnum.Taupo, new Generic.Calendar.MonthDataDouble(new double[]{17.7, 17.7, 16.1, 13.1, 10.1, 7.7, 7.0, 8.1, 10.2, 12.3, 14.2, 16.2}) },
				{ NearestTownEnum.Tauranga, new Generic.Calendar.MonthDataDouble(new double[]{18.2, 17.9, 16.7, 13.7, 10.4, 7.9, 7.4, 8.5, 10.8, 12.8, 14.9, 16.7}) },
				{ NearestTownEnum.Timaru, new Generic.Calendar.MonthDataDouble(new double[]{16.2, 16.5, 15.7, 13.5, 11.0, 9.2, 8.6, 9.3, 10.7, 11.8, 13.4, 15.1}) },
				{ NearestTownEnum.WaiInTemucoU01851, new Generic.Calendar.MonthDataDouble(new double[]{16.7, 16.4, 15.3, 13.3, 10.9, 8.7, 8.0, 8.5, 10.1, 11.7, 13.4, 15.4}) },
				{ NearestTownEnum.Wairoa, new Generic.Calendar.MonthDataDouble(new double[]{15.6, 16.0, 14.7, 12.5, 10.0, 8.0, 7.5, 8.2, 9.8, 11.3, 12.7, 14.3}) },
				{ NearestTownEnum.Waitangi, new Generic.Calendar.MonthDataDouble(new double[]{17.4, 17.1, 15.5, 12.8, 9.6, 6.9, 6.6, 7.7, 10.0, 12.3, 14.0, 16.0}) },
				{ NearestTownEnum.Whanganui, new Generic.Calendar.MonthDataDouble(new double[]{14.6, 14.8, 12.5, 9.4, 6.1, 3.0, 2.2, 3.7, 6.6, 8.9, 10.8, 12.8}) },
				{ NearestTownEnum.Wellington, new Generic.Calendar.MonthDataDouble(new double[]{15.2, 15.1, 12.7, 9.5, 6.0, 2.5, 1.7, 3.4, 6.6, 9.1, 11.1, 13.3}) },
				{ NearestTownEnum.Westport, new Generic.Calendar.MonthDataDouble(new double[]{16.2, 16.0, 14.7, 11.9, 8.6, 6.0, 5.7, 6.8, 9.4, 11.2, 13.4, 15.1}) },
				{ NearestTownEnum.Whakatane, new Generic.Calendar.MonthDataDouble(new double[]{14.7, 15.0, 13.5, 11.2, 8.3, 5.7, 5.2, 6.7, 8.5, 10.1, 11.7, 13.4}) },
				{ NearestTownEnum.Whangarei, new Generic.Calendar.MonthDataDouble(new double[]{16.7, 16.6, 14.4, 11.1, 7.6, 4.6, 4.1, 5.8, 8.6, 10.9, 13.0, 15.1}) },
				{ NearestTownEnum.Whenuapai, new Generic.Calendar.MonthDataDouble(new double[]{17.1, 17.1, 15.1, 11.3, 7.0, 2.9, 3.0, 5.5, 8.9, 11.5, 13.9, 16.0}) },
				{ NearestTownEnum.Whitiou1445, new Generic.Calendar.MonthDataDouble(new double[]{14.5, 14.3, 11.8, 9.2, 7.2, 4.2, 3.9, 4.7, 7.1, 9.4, 10.3, 12.8}) },
				{ NearestTownEnum.WhitiNorthHeliport, new Generic.Calendar.MonthDataDouble(new double[]{15.2, 15.1, 13.7, 11.9, 9.2, 7.0, 6.5, 7.5, 9.3, 10.9, 12.4, 13.9}) },
				{ NearestTownEnum.Winton, new Generic.Calendar.MonthDataDouble(new double[]{14.0, 13.9, 12.5, 10.4, 8.0, 5.6, 5.2, 6.4, 8.3, 10.0, 11.3, 13.0}) },
				{ NearestTownEnum.Woodville, new Generic.Calendar.MonthDataDouble(new double[]{14.7, 15.1, 14.2, 12.5, 10.2, 8.7, 8.0, 8.5, 9.3, 10.5, 11.8, 13.7}) },
            };
            /// <summary>
            /// Each town's twelve values are shares of annual rainfall that sum to about 1. For
            /// example, the Auckland row adds up to roughly 1.0001, so multiplying by
            /// MeanAnnualRainFall spreads the annual total across the months without changing it.
            /// </summary>
            private static Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble> _proportionOfRain = new Dictionary<NearestTownEnum, Generic.Calendar.MonthDataDouble>
            {
				{ NearestTownEnum.Auckland, new Generic.Calendar.MonthDataDouble(new double[]{0.061331339,0.059087509,0.058339566,0.0710546,0.089005236,0.11144353,0.124158564,0.11368736,0.09947644,0.069558714,0.070306657,0.072550486}) },
				{ NearestTownEnum.Christchurch, new Generic.Calendar.MonthDataDouble(new double[]{0.060524546,0.075319435,0.095494284,0.086751849,0.080699395,0.120376597,0.101546738,0.098184264,0.087424344,0.078009415,0.053799597,0.061869536})  },
				{ NearestTownEnum.Dunedin, new Generic.Calendar.MonthDataDouble(new double[]{0.060532688,0.052461663,0.075867635,0.084745763,0.083131558,0.112187248,0.117836965,0.097659403,0.09362389,0.073446328,0.075060533,0.073446328}) },
				{ NearestTownEnum.Gisborne, new Generic.Calendar.MonthDataDouble(new double[]{0.061106524,0.064409579,0.10569777,0.086705202,0.075144509,0.10569777,0.100743187,0.094962841,0.085879438,0.0776218,0.070189926,0.071841453}) },
				{ NearestTownEnum.Greymouth, new Generic.Calendar.MonthDataDouble(new double[]{0.071548822,0.05976431,0.073232323,0.07996633,0.085858586,0.10016835,0.106060606,0.098484848,0.085858586,0.080808081,0.078282828,0.07996633}) },
				{ NearestTownEnum.Hamilton, new Generic.Calendar.MonthDataDouble(new double[]{0.070663812,0.072091363,0.082084226,0.079942898,0.074232691,0.095645967,0.092790864,0.105638829,0.084939329,0.087080657,0.072805139,0.082084226}) },
				{ NearestTownEnum.Invercargill, new Generic.Calendar.MonthDataDouble(new double[]{0.05075188,0.073308271,0.093045113,0.096804511,0.091165414,0.117481203,0.111842105,0.087406015,0.094924812,0.059210526,0.061090226,0.062969925}) },
				{ NearestTownEnum.Kaitaia, new Generic.Calendar.MonthDataDouble(new double[]{0.076992754,0.069746377,0.075181159,0.067028986,0.078804348,0.089673913,0.095108696,0.098731884,0.081521739,0.092391304,0.076992754,0.097826087}) },
				{ NearestTownEnum.Masterton, new Generic.Calendar.MonthDataDouble(new double[]{0.068117978,0.066713483,0.082162921,0.091994382,0.087078652,0.101825843,0.100421348,0.089185393,0.077247191,0.087078652,0.075842697,0.072331461}) },
				{ NearestTownEnum.NewPlymouth, new Generic.Calendar.MonthDataDouble(new double[]{0.059627329,0.077018634,0.105590062,0.093167702,0.077018634,0.100621118,0.114285714,0.083229814,0.080745342,0.068322981,0.070807453,0.069565217}) },
				{ NearestTownEnum.Palmerston, new Generic.Calendar.MonthDataDouble(new double[]{0.070135747,0.073529412,0.076923077,0.080316742,0.091628959,0.092760181,0.099547511,0.07918552,0.081447964,0.091628959,0.083710407,0.07918552})  },
				{ NearestTownEnum.Queenstown, new Generic.Calendar.MonthDataDouble(new double[]{0.06714876,0.064049587,0.076446281,0.078512397,0.097107438,0.089876033,0.097107438,0.084710744,0.085743802,0.092975207,0.080578512,0.085743802}) },
				{ NearestTownEnum.Rotorua, new Generic.Calendar.MonthDataDouble(new double[]{0.05606524,0.060142712,0.085626911,0.071355759,0.098878695,0.102956167,0.106014271,0.097859327,0.084607543,0.084607543,0.078491335,0.073394495}) },
				{ NearestTownEnum.Taihape, new Generic.Calendar.MonthDataDouble(new double[]{0.057646117,0.049639712,0.073658927,0.080064051,0.09367494,0.117694155,0.10888711,0.098478783,0.080064051,0.092073659,0.079263411,0.068855084}) },
				{ NearestTownEnum.Taupo, new Generic.Calendar.MonthDataDouble(new double[]{0.075550892,0.059811123,0.0818468,0.090241343,0.080797482,0.089192025,0.090241343,0.094438615,0.07660021,0.096537251,0.086044071,0.078698846}) },
				{ NearestTownEnum.Tauranga, new Generic.Calendar.MonthDataDouble(new double[]{0.071428571,0.041033435,0.082066869,0.097264438,0.088145897,0.085106383,0.107902736,0.106382979,0.066869301,0.106382979,0.065349544,0.082066869}) },
				{ NearestTownEnum.Timaru, new Generic.Calendar.MonthDataDouble(new double[]{0.083480565,0.058745583,0.075530035,0.084805654,0.092314488,0.087897527,0.082597173,0.082597173,0.088780919,0.08745583,0.080830389,0.094964664}) },
				{ NearestTownEnum.WaiInTemucoU01851, new Generic.Calendar.MonthDataDouble(new double[]{0.05588585,0.070154578,0.109393579,0.096313912,0.084423306,0.089179548,0.095124851,0.09274673,0.083234245,0.087990488,0.071343639,0.064209275}) },
				{ NearestTownEnum.Wairoa, new Generic.Calendar.MonthDataDouble(new double[]{0.086926287,0.059805285,0.075452017,0.086578581,0.085187761,0.081015299,0.080667594,0.077885953,0.086926287,0.099443672,0.083449235,0.096662031}) },
				{ NearestTownEnum.Waitangi, new Generic.Calendar.MonthDataDouble(new double[]{0.064417178,0.059815951,0.082822086,0.082822086,0.085889571,0.101226994,0.121165644,0.105828221,0.07208589,0.081288344,0.067484663,0.075153374}) },
				{ NearestTownEnum.Whanganui, new Generic.Calendar.MonthDataDouble(new double[]{0.095781869,0.059426707,0.098345374,0.084362619,0.085061757,0.066884176,0.064786763,0.069447681,0.072244232,0.105336751,0.090887905,0.107434165}) },
				{ NearestTownEnum.Wellington, new Generic.Calendar.MonthDataDouble(new double[]{0.068447412,0.058430718,0.086811352,0.086811352,0.083472454,0.096828047,0.086811352,0.103505843,0.085141903,0.095158598,0.068447412,0.080133556}) },
				{ NearestTownEnum.Westport, new Generic.Calendar.MonthDataDouble(new double[]{0.081560284,0.067375887,0.092198582,0.117021277,0.074468085,0.072695035,0.076241135,0.079787234,0.062056738,0.09751773,0.085106383,0.093971631}) },
				{ NearestTownEnum.Whakatane, new Generic.Calendar.MonthDataDouble(new double[]{0.074915825,0.075757576,0.073232323,0.083333333,0.087542088,0.09006734,0.078282828,0.085858586,0.069023569,0.11026936,0.081649832,0.09006734}) },
				{ NearestTownEnum.Whangarei, new Generic.Calendar.MonthDataDouble(new double[]{0.08543264,0.063526835,0.08762322,0.082146769,0.097480832,0.089813801,0.071193866,0.079956188,0.075575027,0.104052574,0.078860898,0.084337349}) },
				{ NearestTownEnum.Whenuapai, new Generic.Calendar.MonthDataDouble(new double[]{0.078378378,0.059459459,0.108108108,0.091891892,0.094594595,0.07027027,0.062162162,0.064864865,0.072972973,0.110810811,0.07027027,0.116216216}) },
				{ NearestTownEnum.Whitiou1445, new Generic.Calendar.MonthDataDouble(new double[]{0.074915825,0.075757576,0.073232323,0.083333333,0.087542088,0.09006734,0.078282828,0.085858586,0.069023569,0.11026936,0.081649832,0.09006734}) },
				{ NearestTownEnum.WhitiNorthHeliport, new Generic.Calendar.MonthDataDouble(new double[]{0.088452088,0.077395577,0.085995086,0.073710074,0.088452088,0.090909091,0.084766585,0.07985258,0.065110565,0.087223587,0.077395577,0.100737101}) },
				{ NearestTownEnum.Winton, new Generic.Calendar.MonthDataDouble(new double[]{0.102242152,0.070852018,0.084304933,0.089686099,0.102242152,0.088789238,0.078923767,0.06367713,0.071748879,0.085201794,0.07264574,0.089686099}) },
				{ NearestTownEnum.Woodville, new Generic.Calendar.MonthDataDouble(new double[]{0.0625,0.063657407,0.085648148,0.081018519,0.107638889,0.114583333,0.109953704,0.087962963,0.082175926,0.072916667,0.068287037,0.063657407}) },
            };

            /// <summary>
            /// This throws when the town has no entry, so callers check for NearestTownEnum.Undefined
            /// first.
            /// </summary>
            public static double GetSunshineHours(NearestTownEnum town, MonthEnum month)
            {
                return _sunshine[town][month];
            }

            public static double GetTemperature(NearestTownEnum town, MonthEnum month)
            {
                // Uses the same keyed lookup as GetSunshineHours, so a town missing from the
                // temperature table throws in the same way.
                return _temperatures[town][month];
            }

            public static double GetRainProportion(NearestTownEnum town, MonthEnum month)
            {
                // For a mean annual rainfall of 1200 and a share of 0.124158564, as in the seventh
                // Auckland entry, the caller computes about 149 for that month.
                return _proportionOfRain[town][month];
            }
        }
        /// <summary>
        /// This wrapper and the two below read the town tables using _nearestTown. Callers in this
        /// class call them only after checking that _nearestTown is not Undefined.
        /// </summary>
        protected double GetTownProportionOfRain(MonthEnum month)
        {
            return NZRegion.NearestTown.GetRainProportion(this._nearestTown, month);
        }
        protected double GetTownMonthlyMeanTemperature(MonthEnum month)
        {
            return NZRegion.NearestTown.GetTemperature(this._nearestTown, month);
        }
        /// <summary>
        /// No check is made here. Setting a town that is missing from the tables defers the failure
        /// to the next monthly lookup, and setting Undefined sends later lookups back to the
        /// region's own values.
        /// </summary>
        public void SetNearestTown(NearestTownEnum town)
        {
            this._nearestTown = town;
        }

        protected double GetTownMonthlyMeanSunshineHours(MonthEnum month)
        {
            return NZRegion.NearestTown.GetSunshineHours(this._nearestTown, month);
        }

        /// <summary>
        /// Gets the mean temp in celsius for a particular month and location.
        /// </summary>
        public override double GetMonthlyMeanTemperature(MonthEnum month, double latitude, double altitude, int distanceFromCoast)
        {
            // A positive latitude selects the formula that combines monthly coefficients for
            // latitude, altitude and coast distance. Zero or negative latitudes skip it and use
            // the town or region table instead.
            if (latitude > 0)
            {
                // The coast term decays with distance. At distanceFromCoast 0 the MeanSeaExp
                // coefficient is applied in full (exp(0) = 1), at 10 it is scaled by exp(-1) ≈
                // 0.37, and at 50 by about 0.007. The linear MeanSea term keeps growing with
                // distance.
                return MetOfficeData.GetMeanConst(month)
                    + MetOfficeData.GetMeanLatitude(month) * latitude
                    + MetOfficeData.GetMeanAltitude(month) * altitude
                    + MetOfficeData.MeanSea(month) * distanceFromCoast
                    + MetOfficeData.MeanSeaExp(month) * Math.Exp(-0.1 * distanceFromCoast)
                    - MetOfficeData.GetMeanRegion(month);
            }
            // The fallback calls the protected one-argument overload, which the concrete region
            // implements, rather than this method again.
            return this._nearestTown == NearestTownEnum.Undefined ?
                GetMonthlyMeanTemperature(month) :
                GetTownMonthlyMeanTemperature(month);
        }
        /// <summary>
        /// Get the mean sunshine for a particular month.
        /// </summary>
        public override double GetMonthlyMeanSunshine(MonthEnum month)
        {
            // This follows the same rule as temperature. NearestTownEnum.Undefined means the region's
            // own sunshine value is used.
            return this._nearestTown == NearestTownEnum.Undefined ?
                GetRegionMonthlyMeanSunshine(month) :
                GetTownMonthlyMeanSunshineHours(month);
        }
        /// <summary>
        /// Region-level mean temperature used when no nearest town is set; each subclass must
        /// supply it.
        /// </summary>
        protected abstract double GetMonthlyMeanTemperature(MonthEnum month);
        /// <summary>
        /// Region-level sunshine used by GetMonthlyMeanSunshine when _nearestTown is Undefined.
        /// </summary>
        protected abstract double GetRegionMonthlyMeanSunshine(MonthEnum month);

        /// <summary>
        /// Sets the rainfall seasonality to the region's default when it is not set.
        /// </summary>
        public override void ApplyClimateSeasonal(ClimateData climate, SlopeEnum slope, int distanceFromCoast)
        {
            // An explicit seasonality already on the climate is kept. The slope and
            // distanceFromCoast arguments are not read in this implementation.
            if (climate.RainfallSeasonalVariation == RainSeasonalityEnum.Usedefault)
            {
                climate.RainfallSeasonalVariation = SeasonalRain;
            }
        }
        public override void ApplyClimatePET(ClimateData climate, SlopeEnum slope)
        {
            // A measured annual PET above zero takes priority and overwrites any category already
            // set. For example, 720 mm gives Item651800mmyr even if AnnualPET held another value.
            if (climate.AnnualPET_mm > 0)
            {
                climate.AnnualPET = GetPETCategory(climate.AnnualPET_mm);
            }
            else if (climate.AnnualPET == PETEnum.Usedefault)
            {
                // Reached only when no positive measured value exists, so the region's default PET
                // category replaces Usedefault but not an explicit choice.
                climate.AnnualPET = PET;
            }

            // Seasonality is handled on its own, so it is filled even when the PET category came
            // from a measured value.
            if (climate.PETSeasonalVariation == PETSeasonalityEnum.Usedefault)
            {
                climate.PETSeasonalVariation = SeasonalPET;
            }
        }
        public override void ApplyClimateMonthlyMet(ClimateData climate, RainSeasonalityEnum seasonalVariation)
        {
            // The argument only decides whether the seasonal rule is used. The seasonality
            // actually looked up comes from climate.RainfallSeasonalVariation, adjusted by the
            // switch below.
            if (seasonalVariation != RainSeasonalityEnum.Usedefault)
            {
                // Copied into a local so that the Nonetoweak mapping does not change the value
                // stored on the climate object.
                RainSeasonalityEnum compareSV = climate.RainfallSeasonalVariation;
                switch (compareSV)
                {
                    case RainSeasonalityEnum.Usedefault:
                        compareSV = RainSeasonalityEnum.Usedefault;
                        break;
                    case RainSeasonalityEnum.Nonetoweak:
                        // Outside the South Island, Nonetoweak is treated as Usedefault for the
                        // proportion lookup. All other values not listed in the switch pass
                        // through unchanged.
                        compareSV = InSouthIsland ? RainSeasonalityEnum.Nonetoweak : RainSeasonalityEnum.Usedefault;
                        break;
                }
                // Every month is overwritten, so any earlier MonthlyRainFall values are replaced,
                // whichever branch runs.
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    climate.MonthlyRainFall[month] = climate.MeanAnnualRainFall * MetOfficeData.GetSeasonalRainProportion(compareSV, month);
                }
            }
            else if (this._nearestTown != NearestTownEnum.Undefined)
            {
                //gets values from the nearest town database
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Uses the nearest-town share table, so the months add back up to about
                    // MeanAnnualRainFall.
                    climate.MonthlyRainFall[month] = climate.MeanAnnualRainFall * GetTownProportionOfRain(month);
                }
            }
            else
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // With no seasonal override and no town, the subclass's own rain proportions
                    // decide the monthly split.
                    climate.MonthlyRainFall[month] = climate.MeanAnnualRainFall * GetProportionOfRain(month);
                }
            }

            int bCategory = 0;
            // The category is computed after the monthly rainfall has been written, and it picks
            // both the reference annual total and the daily rain pattern used below.
            bCategory = MetOfficeData.GetRainCategory(climate);

            int day = 0;
            double dailyRain = 0;
            // Reference annual rain for the category. It is used as a divisor, so each reference
            // daily value is rescaled to this climate's annual total.
            double annualRainFall = MetOfficeData.GetAnnualRain(bCategory);
            // Without a measured annual PET the factor is 1, so the daily PET values are summed
            // unscaled.
            double petAdjustment = climate.AnnualPET_mm > 0 ?
                MetOfficeData.GetPETAdjustment(climate) :
                1;
            foreach (MonthEnum currMonth in MonthEnumEnumerator.GetValues())
            {
                // DaysInMonth uses the current calendar year, which gives 29 for February in a
                // leap year.
                int daysInMonth = DateTime.DaysInMonth(DateTime.Now.Year, (int)currMonth);
                //if Leap year and February
                if (DateTime.IsLeapYear(DateTime.Now.Year) && currMonth == MonthEnum.February)
                {
                    // Removing the extra February day keeps the year at 365 days whatever the
                    // current year is, so the day index below runs 0 to 364 and matches the same
                    // daily sequence every year.
                    daysInMonth--;
                }
                for (int count = 0; count < daysInMonth; count++)
                {
                    // The scale factor is this climate's annual rain over the category's reference
                    // total. For example, with a reference of 1000 and a MeanAnnualRainFall of
                    // 1200, every daily value is multiplied by 1.2.
                    dailyRain = MetOfficeData.GetDailyRain(day, bCategory) * climate.MeanAnnualRainFall / annualRainFall;
                    // The total is added with += rather than assigned, so MonthlyPET must start at
                    // zero for each month; calling this method twice on the same climate adds the
                    // PET a second time.
                    climate.MonthlyPET[currMonth] += MetOfficeData.GetDailyPET(day, climate, dailyRain) * petAdjustment;
                    // The day counter continues across months instead of restarting, so each month
                    // reads its own stretch of the daily tables.
                    day++;
                }
            }
        }
        /// <summary>
        /// Maps a measured annual PET in millimetres to one of five bands. The upper bounds 650,
        /// 800 and 950 are inclusive, and only values below 500 fall in the lowest band.
        /// </summary>
        private PETEnum GetPETCategory(double annualPET)
        {
            PETEnum category = PETEnum.Usedefault;
            // For example, 499.9 gives Item500mmyr, while exactly 500 falls through to the next
            // test and gives Item500650mmyr.
            if (annualPET < 500)
            {
                category = PETEnum.Item500mmyr;
            }
            else if (annualPET <= 650)
            {
                category = PETEnum.Item500650mmyr;
            }
            else if (annualPET <= 800)
            {
                category = PETEnum.Item651800mmyr;
            }
            else if (annualPET <= 950)
            {
                category = PETEnum.Item801950mmyr;
            }
            else
            {
                // Anything above 950, including 950.5, lands here. The Usedefault starting value
                // is never returned, because every branch assigns a category.
                category = PETEnum.Item950mmyr;
            }
            return category;
        }
    }
}
