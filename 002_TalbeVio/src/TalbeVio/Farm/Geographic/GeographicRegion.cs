using System;
using Schema = TalbeVio.Schema;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic;

namespace TalbeVio.Farm.Geographic
{

	/// <summary>
	/// Calculations for different regions
  /// Don't forget to add a method when a new class inherits - TalbeVio.Schema.xsd will error if
  /// a constant is missing
	/// </summary>
	internal abstract class GeographicRegion
	{
		/// <summary>
		/// Constructor.
		/// </summary>
    protected GeographicRegion()
		{
		} // GeographicRegion

		/// <summary>
		/// Available energy index
		/// </summary>
		public abstract int AEC
		{
			get;
		}

		/// <summary>
		/// Phosphorous loss values
		/// </summary>
	  public abstract string PhosphorousRiskMonths
		{
			get;	
		}

    /// <summary>
    /// Default Greenhouse gas code
    /// </summary>
    public abstract Int32 GHGCode
    {
      get;  
    }

    /// <summary>
    /// Default region lactation length
    /// </summary>
    public abstract Int32 LactationLength
    {
      get;
    }

    public abstract double DairyFuel
    {
      get;
    }
    public abstract double DairyElectricity
    {
      get;
    }


    /// <summary>
    /// Default region median calving day
    /// </summary>
    public abstract Int32 MedianCalvingDay
    {
      get;
    }

		/// <summary>
		/// Metabolic energy code
		/// </summary>
		protected abstract Int32 MECode
		{
			get;
		}

		/// <summary>
		/// Seasonal variation in rainfall
		/// </summary>
		public abstract Schema.RainSeasonalityEnum SeasonalRain
		{
			get;
		}

		/// <summary>
		/// Seasonal variation in PET
		/// </summary>
		public abstract Schema.PETSeasonalityEnum SeasonalPET
		{
			get;
		}

		/// <summary>
		/// The  region uses annual PET depending on seasonsal variation over the year - 
		/// Canterbury only
		/// </summary>
		public abstract Schema.PETEnum PET
		{
			get;
		}  

		/// <summary>
		/// Distance from grazing t GHG emissions beyond which suggest 50% reduction in distance grazed off emissions (Default 5000 mts)
		/// </summary>
		public abstract Int32 GHGDistanceGrazingOff
		{
      get;
		}

		/// <summary>
		/// Distance from grazing t winter GHG emissions beyond which suggest 50% reduction in distance winter grazed off emissions (Default 5000 mts)
		/// </summary>
		public abstract Int32 GHGDistanceWinterGrazingOff
		{
      get;
		}

    
    /// <summary>
    /// Get geographic region name
    /// </summary>
    public virtual string Name
    {
      get;
      set;
    }

		#region Calculations
		/// <summary>
		/// Get a (default) ratio of variation of rain per month in a region
		/// </summary> 
		/// <param name="month">Month of year Month.July, Month.August etc</param>
		/// <returns></returns>
		public abstract double GetProportionOfRain( Schema.MonthEnum month );	

		/// <summary>
		/// For a specified region return the typical monthly mean temperature for that region
		/// </summary>
		/// <param name="month">Month of year Month.July, Month.August etc</param>
		/// <param name="latitude">Latitude of farm in region</param>
		/// <param name="altitude">Altitude of farm in region</param>
		/// <param name="distanceFromCoast"></param>
		/// <returns>Celcius</returns>
		public abstract double GetMonthlyMeanTemperature( Schema.MonthEnum month, double latitude, double altitude, int distanceFromCoast );

	  /// <summary>
		/// Apply the climate seasonal rainfall values
		/// </summary>
		/// <param name="climate"></param>
		/// <param name="slope"></param>
		/// <param name="distanceFromCoast"></param>
	  public abstract void ApplyClimateSeasonal( ClimateData climate, Schema.SlopeEnum slope, int distanceFromCoast );

		/// <summary>
		/// Apply the climate PET options
		/// </summary>
		/// <param name="climate"></param>
		/// <param name="slope"></param>
    public abstract void ApplyClimatePET( ClimateData climate, Schema.SlopeEnum slope );

	  /// <summary>
	  /// Apply the farm climate toggels
	  /// </summary>
	  /// <param name="climate"></param>
	  /// <param name="seasonalVariation"></param>
	  public abstract void ApplyClimateMonthlyMet( ClimateData climate, Schema.RainSeasonalityEnum seasonalVariation );

	  /// <summary>
		/// Calc if a month is considered high risk for P loss edc
		/// </summary>
		/// <param name="rain">mm/mth</param>
		/// <param name="topography"></param>
		/// <param name="runoff"></param>
		/// <returns></returns>
	  public abstract MonthData<bool> GetPLossHighRiskMonths( double rain, Schema.SlopeEnum topography, MonthDataDouble runoff );

		/// <summary>
		/// Return average monthly sunshine for a month
		/// </summary>
		public abstract double GetMonthlyMeanSunshine( Schema.MonthEnum month );

		/// <summary>
		/// When true adds 10% to urine N uptake
		/// </summary>
		/// <returns></returns>
		public abstract bool FactorAdditionalUrineUptake();

		public static double SOUTLAND_MAY = 6.3;

		#endregion

		#region Calculation Helpers
		/// <summary>
		/// Default ME values
		/// </summary>
		/// <param name="month"></param>
		/// <returns></returns>
		public double GetMetabolicEnergyByCode( Schema.MonthEnum month )
		{
			// A new GeographicMetabolicEnergy is built from MECode on each call, so the two
			// lookups below share no state.
			var geographicMetabolicEnergy = GetMetabolicCode();
			return geographicMetabolicEnergy.GetMetabolicEnergy(month);
		} // GetMetabolicEnergyByCode

		public double GetNitrogenConcentration()
		{
			var geographicMetabolicEnergy = GetMetabolicCode();
			return geographicMetabolicEnergy.GetNitrogenConcentration();
		}

          
    /// <summary>
    /// Some regions contribute to diesel usage and some don't.
    /// Derived regions may override this method to return false.
    /// </summary>
    /// <returns></returns>
    public virtual bool ContributesToGreenHouseGasDieselEmissions()
    {
      // Diesel emissions are counted by default. A region has to override this to exclude them.
      return true;
    }

		// Current met energy code
		private GeographicMetabolicEnergy GetMetabolicCode()
		{
			return new GeographicMetabolicEnergy( MECode );
		} // GetMetabolicCode
		#endregion
	} // class GeographicRegion
}
