using System;
using System.Linq;
using Calendar = TalbeVio.Generic.Calendar;
using Schema = TalbeVio.Schema;
using TalbeVio.Generic;
using TalbeVio.Reports;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Farm.Geographic
{
	/// <summary>
	/// Climate model for a block. Internal so that only this assembly 
	/// can see and use it. 
	/// </summary>
	internal sealed class ClimateData
	{
		// ---------------------------------------------------------------------
		#region Ctors

		/// <summary>
		/// Constructor. Create a simple climate from class parameters.
		/// </summary>
		/// <param name="climate"></param>
		/// <param name="region">Geographic region code</param>
		/// <param name="distanceFromCoast"></param>
		/// <param name="topography">Slope of the block</param>
		public ClimateData(Schema.BlockClimateType climate, GeographicRegion region, int distanceFromCoast, Schema.SlopeEnum topography )
		{
			_climateModel = climate;
			// The model is stored before Initialise runs, so the report and MeanAnnualRainFall
			// read the same instance the constructor was given.
			Initialise( climate, region, distanceFromCoast, topography );
		}

		#endregion

		// ---------------------------------------------------------------------
		#region Defaults

		private Schema.BlockClimateType _climateModel;

		/// <summary>
		/// Mean annual rainfall from the climate model
		/// </summary>
		public double MeanAnnualRainFall
		{
			get
			{
				return _climateModel.MeanAnnualRainfall_mm;
			}
		}

		/// <summary>
		/// Mean annual temperature, calculated from the monthly temperatures
		/// </summary>
		public double MeanAnnualTemperature
		{
			get;
			set;
		}

		/// <summary>
		/// Default values for monthly rainfall. Uses the GeographicRegion util
		/// to initialise the values depending on permutations of region, slope,
		/// and rainfall seasonailty factor. Also distance from coast.
		/// </summary>
		public Calendar.MonthDataDouble MonthlyRainFall
		{
			get
			{
				return _monthlyRainFall;
			}
			set
			{
				_monthlyRainFall = value;
			}
		}
		private Calendar.MonthDataDouble _monthlyRainFall = new Calendar.MonthDataDouble(0.0);

		/// <summary>
		/// Default values for monthly PET. Uses the GeographicRegion util
		/// to initialise the values depending on permutations of region, slope, and
		/// PET seasonality factor. Also distance from coast.
		/// </summary>
		public Calendar.MonthDataDouble MonthlyPET
		{
			get
			{
				return _monthlyPET;
			}
			set
			{
				_monthlyPET = value;
			}
		}
		private Calendar.MonthDataDouble _monthlyPET = new Calendar.MonthDataDouble(0.0);

		/// <summary>
		/// Default values for monthly temperature. Uses the GeographicRegion util
		/// to initialise the values depending on permutations of region, latitude,
		/// altitude, and distance from coast.
		/// </summary>
		public Calendar.MonthDataDouble MonthlyTemperature
		{
			get
			{
				return _monthlyTemperature;
			}
			set
			{
				_monthlyTemperature = value;
			}
		}
		private Calendar.MonthDataDouble _monthlyTemperature = new Calendar.MonthDataDouble(0.0);

		/// <summary>
		/// Build up the seasonal variation in rainfall
		/// </summary>
		public Schema.RainSeasonalityEnum RainfallSeasonalVariation
		{
			get;
			set;
		}

		/// <summary>
		///  Build up the seasonal variation in PET
		/// </summary>
		public Schema.PETSeasonalityEnum PETSeasonalVariation
		{
			get;
			set;
		}

		/// <summary>
		/// Build up the annual variation in PET
		/// </summary>
		public Schema.PETEnum AnnualPET
		{
			get;
			set;
		}

		/// <summary>
		/// Long term Annual PET mm
		/// </summary>
		public int AnnualPET_mm
		{
			get;
			set;
		}		

		// Uninitialised snowfall list
		private Calendar.MonthDataDouble _listOfSnowFall = null;

		/// <summary>
		/// Snow fall value
		/// </summary>
		public Calendar.MonthDataDouble SnowFall
		{
			// Lazy initialisation
			get
			{
				if( _listOfSnowFall == null )
				{
					_listOfSnowFall = new Calendar.MonthDataDouble();
				}
				return _listOfSnowFall;
			}

			set
			{
				_listOfSnowFall = value;
			}
		}

		#endregion

		// ---------------------------------------------************************************************
		#region Ctor Helpers

		/// <summary>
		/// Initialise climate
		/// </summary>
		/// <param name="climate"></param>
		/// <param name="region"></param>
		/// <param name="distanceFromCoast"></param>
		/// <param name="topography"></param>
		private void Initialise( Schema.BlockClimateType climate, GeographicRegion region, int distanceFromCoast, Schema.SlopeEnum topography )
		{
			// These are copied before the region calls below, since ApplyClimateMonthlyMet
			// receives RainfallSeasonalVariation and the region methods get this object and can
			// read or overwrite them.
			RainfallSeasonalVariation = climate.RainfallSeasonalVariation;
			PETSeasonalVariation = climate.SeasonalPETVariation;
			AnnualPET = climate.AnnualPET;
			AnnualPET_mm = climate.AnnualPET_mm;

			// Seasonal factors
			region.ApplyClimateSeasonal( this, topography, distanceFromCoast );

			// Annual PET
			region.ApplyClimatePET( this, topography );

			// Factors used to build up metrology model for block
			region.ApplyClimateMonthlyMet( this, RainfallSeasonalVariation );

			// Region specific - latitude, altitude and distance from coast
			SetRegionTemperatures( climate, region, distanceFromCoast );


			// Snow condition - can specify more than 1 month
			if( climate.ListOfSnowFall.Count() > 0 )
			{							
				// Entries marked Total are skipped so only real months receive an amount; each
				// amount is scaled by its coverage, so 10 with All coverage stores 4.0.
				foreach (var item in climate.ListOfSnowFall.Where( p => p.Month != Schema.MonthEnum.Undefined ))
				{
					SnowFall[item.Month] = item.Amount * GetSnowFactor(item.Coverage);
				}
			}
		} // Initialise

		/// <summary>
		/// Create a climate reporting section
		/// </summary>
		/// <returns></returns>
		public ParametersSectionReportType CreateParameterReport( string title = "Climate" )
		{
			var scps = new ParametersSectionReportType() { Title = title } ;
			var builder = new ParameterReportBuilder();
			
			scps.Add( builder.CreateItem( "Annual average rainfall", "mm/yr", MeanAnnualRainFall ) );
			scps.Add( builder.CreateItem( "Mean annual temperature", string.Empty, MeanAnnualTemperature.Round(1) ) );


			//Long term dayily met
			if( _climateModel.Latitude_deg != 0 && _climateModel.Altitude_m != 0 )
			{
				scps.Add( builder.CreateItem( "Latitude south", "°S", _climateModel.Latitude_deg ) );
				scps.Add( builder.CreateItem( "Altitude", "m", _climateModel.Altitude_m ) ); 
			}
			
			// The snow section is added only if some month's scaled snowfall is positive.
			if( SnowFall.Any( p => p.Value > 0.0 ) )
			{
				scps.Add( CreateSnowFallParameterReport() );
			}

			scps.Add( builder.CreateItem( "Seasonal variation in rainfall",
				string.Empty, builder.GetXmlEnumAttributeValue( RainfallSeasonalVariation ) ) ); 
			scps.Add( builder.CreateItem( "Annual potential evapotranspiration",
				string.Empty, builder.GetXmlEnumAttributeValue( AnnualPET ) ) );
			scps.Add( builder.CreateItem( "Seasonal variation in PET",
				string.Empty, builder.GetXmlEnumAttributeValue( PETSeasonalVariation ) ) );
			return scps;
		} // CreateParameterReport

		/// <summary>
		/// Add region specific inforamtion - latitude, alitude and distance from coast
		/// </summary>
		/// <param name="climate"></param>
		/// <param name="region"></param>
		/// <param name="distanceFromCoast"></param>
		private void SetRegionTemperatures(Schema.BlockClimateType climate, GeographicRegion region, int distanceFromCoast )
		{
			// Month temperature estimated from latitude, altitude and distance from coast
			foreach( Schema.MonthEnum month in Schema.MonthEnumEnumerator.GetValues() )
			{
    		MonthlyTemperature[month] = region.GetMonthlyMeanTemperature(
					month, climate.Latitude_deg, climate.Altitude_m, distanceFromCoast ); // Celcius
      }
			// Validation runs before the negative shift and the scaling below, and only when an
			// annual temperature was entered.
			ValidateMonthlyCalculatedTemperatures( climate, region, distanceFromCoast );


			//if any monthly temperature is negative, then shift all the values so that
			//the lowest has a zero value at minimum
			if( MonthlyTemperature.Any( p => p.Value < 0.0 ) )
			{
				// Every month is raised by the magnitude of the coldest month, so it becomes
				// exactly zero. Months of -2, 4 and 10 become 0, 6 and 12.
				double negativeAdjustment = MonthlyTemperature.Min( p => p.Value );
				foreach( Schema.MonthEnum month in Schema.MonthEnumEnumerator.GetValues() )
				{
					MonthlyTemperature[month] = MonthlyTemperature[month] - negativeAdjustment;

				}
			}

			// Reset MAT by calculated values
			MeanAnnualTemperature = MonthlyTemperature.Sum( p => p.Value ) / 12.0;


			// Adjust mean annual temperature to overide entry. Only if greater than 0.0. There are cases
			// where this is not supplied.
      if( climate.MeanAnnualTemp_C > 0.0 )
			{
        MonthlyTemperature.Multiply( climate.MeanAnnualTemp_C / MeanAnnualTemperature  );
        MeanAnnualTemperature = climate.MeanAnnualTemp_C;
			}

		} // SetRegionTemperature

		private void ValidateMonthlyCalculatedTemperatures(Schema.BlockClimateType climate, GeographicRegion region, int distanceFromCoast )
		{
      if( climate.MeanAnnualTemp_C > 0.0 ) // Validate
			{
				double meanAnnualTemp = 0.0;
				foreach( Schema.MonthEnum month in Schema.MonthEnumEnumerator.GetValues() )
				{
    			meanAnnualTemp += region.GetMonthlyMeanTemperature(	month, 0, 0, distanceFromCoast ); 
				}
				// Calculate validation ratio
				meanAnnualTemp = meanAnnualTemp / 12.0;
				// The check uses the region's estimate at latitude 0 and altitude 0, not the
				// block's own values. With an entered 10 C, an estimate above 20 C or below 5 C
				// throws.
				double ratio = meanAnnualTemp / climate.MeanAnnualTemp_C;  
				// Error handling
				if( ratio > 2.0 )
				{
					throw new TalbeVioComputationalException(
						string.Format("Temperature estimated for region [{0}] is "
						+ "more than twice the entered temperature.  This may result "
						+ "in calculation errors", region )
						);
				}
				else if( ratio < .5 )
				{
					throw new TalbeVioComputationalException(
						string.Format("Temperature estimated for region [{0}] is "
						+ "less than half the entered temperature.  This may result "
						+ "in calculation errors", region )
						);
				}
			}
		} // ValidateMonthlyCalculatedTemperature

		private ParametersSectionItemReportType CreateSnowFallParameterReport()
		{
			var scps = new ParametersSectionItemReportType();
			var builder = new ParameterReportBuilder();
			//snow fall
			ParametersSectionReportType snowFall = builder.NewSection("Snow fall");
			foreach (Schema.SnowFallType item in _climateModel.ListOfSnowFall)
			{
				// This reports the raw entered amounts and coverage, not the scaled SnowFall
				// values, and skips entries of zero or less.
				if( item.Amount > 0 ) // Don't bother reporting anything 0 snow factor
        {
					ParametersSectionItemNameUnitValueReportType snowFallParameter = builder.CreateItem(
						builder.GetXmlEnumAttributeValue(item.Month),
						item.Amount,
						builder.GetXmlEnumAttributeValue(item.Coverage)
						);
					snowFall.Add(snowFallParameter );	
				}	
			}
			
			scps.Add( snowFall );
			return scps;
		} // CreateSnowFallParameterReport
		#endregion

		#region Clculations
		/// <summary>
		/// This function calculates the F(T) function for the monthly mean air temperature, t, 
		/// based on Ground cover model (GCM).
		/// Reference to NZGHG MAF report. 
		/// </summary>
		/// <param name="monthlyTemperature">C</param>
		/// <returns>F(t)</returns>
		public double GetFTemp( double monthlyTemperature )
		{
      // Temperature is linearly rescaled before the two exponentials. At 10 C, y = 10.0221.
      double y = 1.0972 * monthlyTemperature - .9499;	
      return Math.Exp( .57 + -.024 * y + .002 * y * y ) - 
				Math.Exp( .57 + -.042 * y + -.0051 * y * y );
		}
		#endregion
		#region Factors
		/// <summary>
		/// Snow factor based on snow cover condition
		/// </summary>
		/// <param name="condition"></param>
		/// <returns></returns>
		public double GetSnowFactor( Schema.SnowFallConditionEnum condition )
		{
			// All coverage reduces the amount, Continuous keeps it, and any other condition,
			// including fine cover, increases it by 30%.
			if( condition == Schema.SnowFallConditionEnum.Heavy )
			{
				return 0.4;
			} 
			else if( condition == Schema.SnowFallConditionEnum.Average )
			{
				return 1.0;
			}

			// Default fine cover
			return 1.3; 
		}
		#endregion
	}
}
