/*
 * Maps each of the four SlopeEnum classes (Flat, Rolling, Easyhill, Steephill) to fixed
 * coefficients for yield, merino base N, phosphorus and effluent loss, runoff, nitrogen, stream
 * transfer, clover, movement, hydraulic conductivity and hydrophobicity. Every member is static
 * and stateless, so callers look values up directly with no setup. Most lookups throw
 * NotSupportedException for a value outside the four classes. The dictionary lookups throw
 * KeyNotFoundException instead. GetPLossFactor returns 0 and GetDefaultHydrophobicity returns 3
 * for such values.
 */
namespace TalbeVio.Farm.Geographic
{
    using System;
    using System.Collections.Generic;
    using TalbeVio.Schema;

    internal class SlopeData
    {
        /// <summary>
        /// Keys cover only the four slope classes, so any other SlopeEnum value makes GetRY throw
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeRY = new Dictionary<SlopeEnum, double>()
        {
            { SlopeEnum.Flat, 1.00 },
            { SlopeEnum.Easyhill, 0.95 },
            { SlopeEnum.Rolling, 0.85 },
            { SlopeEnum.Steephill, 0.75 },
        };

        /// <summary>
        /// Easyhill keeps the full 1.00 here, unlike the yield table, where it already drops to
        /// 0.95.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeBaseNmerino = new Dictionary<SlopeEnum, double>()
        {
            { SlopeEnum.Flat, 1.00 },
            { SlopeEnum.Easyhill, 1.00 },
            { SlopeEnum.Rolling, 0.90 },
            { SlopeEnum.Steephill, 0.60},
        };


        /// <summary>
        /// Despite the name, this returns the tangent of the GetAVS angle after converting degrees
        /// to radians, i.e. a rise-over-run gradient: Flat gives tan(4°) ≈ 0.070 and Steephill
        /// gives tan(31°) ≈ 0.601.
        /// </summary>
        public static double GetSlopeRadians(SlopeEnum slope)
        {
            return Math.Tan((GetAVS(slope) * Math.PI) / 180.0);
        }

        public static double GetRY(SlopeEnum topography)
        {
            return _slopeRY[topography];
        }

        public static double GetBaseNMerino(SlopeEnum topography)
        {
            return _slopeBaseNmerino[topography];
        }

        /// <summary>
        /// A positive numeric slope takes priority over the class: 10 gives 0.0372 × 10 = 0.372,
        /// while 41 or more hits the 1.5 cap (41 gives 1.525, clipped to 1.5).
        /// </summary>
        public static double GetPLossFactor(SlopeEnum topography, int slope)
        {
            if (slope > 0)
            {
                return Math.Min(0.0372 * (double)slope, 1.5);
            }

            // Used only when slope is zero or negative. Here Rolling (0.5) sits below Easyhill
            // (0.75), unlike the AVS ordering.
            switch (topography)
            {
                case SlopeEnum.Flat:
                    return 0.15;
                case SlopeEnum.Rolling:
                    return 0.5;
                case SlopeEnum.Easyhill:
                    return 0.75;
                case SlopeEnum.Steephill:
                    return 1;
                // Unlike the other lookups in this class, an unknown class returns 0 rather than
                // throwing.
                default:
                    return 0;
            }
	    }

        /// <summary>
        /// Selects the effluent loss factor for a given slope.
        /// </summary>
        /// <param name="topography">The slope to be used to find the effluent loss factor.</param>
        /// <returns>The effluent loss factor.</returns>
        public static double GetEffluentPLossFactor(SlopeEnum topography)
	    {
		    // Rolling and Easyhill are much higher here (0.9 and 0.95) than in GetPLossFactor,
		    // while Flat and Steephill match it.
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 0.15;
		        case SlopeEnum.Rolling:
			        return 0.9;
		        case SlopeEnum.Easyhill:
			        return 0.95;
		        case SlopeEnum.Steephill:
			        return 1;
		        default:
			        throw new NotSupportedException("GetEffluentPLossFactor(): The slope [" + topography.ToString() + "] is not supported");
		    }
    }
	/// <summary>
	/// This is the slope runoff factor.
	/// </summary>
	public static double GetKsrf(SlopeEnum topography)
	{
		switch (topography)
		{
			case SlopeEnum.Flat:
				return 3;
			case SlopeEnum.Rolling:
				return 1;
			case SlopeEnum.Easyhill:
				return 0.75;
			case SlopeEnum.Steephill:
				return 0.5;
			default:
				throw new NotSupportedException("GetKsrf(): The slope [" + topography.ToString() + "] is not supported");
		}
	}

	/// <summary>
	/// The correction falls from 0 on flat land to -1.1 on steep hill; the steep value is more than
	/// four times the Easyhill one.
	/// </summary>
	public static double GetNitrogenCorrection(SlopeEnum topography)
	{
		switch (topography)
		{
			case SlopeEnum.Flat:
				return 0;
			case SlopeEnum.Rolling:
				return -0.16;
			case SlopeEnum.Easyhill:
				return -0.24;
			case SlopeEnum.Steephill:
				return -1.1;
			default:
				throw new NotSupportedException("GetNitrogenCorrection(): The slope [" + topography.ToString() + "] is not supported");
		}

	}

	/// <summary>
	/// Returns an angle in degrees per class; GetSlopeRadians depends on this unit when it
	/// multiplies by π/180.
	/// </summary>
	public static double GetAVS(SlopeEnum topography)
        {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 4;
		        case SlopeEnum.Rolling:
			        return 11;
		        case SlopeEnum.Easyhill:
			        return 21;
		        case SlopeEnum.Steephill:
			        return 31;
		        default:
			        throw new NotSupportedException("GetAVS(): The slope [" + topography.ToString() + "] is not supported");
		    }
	    }

        /// <summary>
        /// Flat and Rolling both give zero, so only Easyhill and Steephill get a non-zero base
        /// value.
        /// </summary>
        public static double GetStreamTransferBase(SlopeEnum topography)
	    {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 0.0;
		        case SlopeEnum.Rolling:
			        return 0.0;
		        case SlopeEnum.Easyhill:
			        return 0.005;
		        case SlopeEnum.Steephill:
			        return 0.01;
		        default:
			        throw new NotSupportedException("GetStreamTransferBase(): The slope [" + topography.ToString() + "] is not supported");
		    }
        }

        /// <summary>
        /// Unlike GetStreamTransferBase, every class gets a non-zero value, rising gradually from
        /// 0.01 to 0.016.
        /// </summary>
        public static double GetStreamTransfer(SlopeEnum topography)
        {
            switch (topography)
            {
                case SlopeEnum.Flat:
                    return 0.01;
                case SlopeEnum.Rolling:
                    return 0.011;
                case SlopeEnum.Easyhill:
                    return 0.012;
                case SlopeEnum.Steephill:
                    return 0.016;
                default:
                    throw new NotSupportedException("GetStreamTransfer(): The slope [" + topography.ToString() + "] is not supported");
            }
        }

        /// <summary>
        /// The factor falls as slope steepens, from 1.25 on flat land to 0.85 on steep hill.
        /// </summary>
        public static double GetClover(SlopeEnum topography)
	    {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 1.25d;
		        case SlopeEnum.Rolling:
			        return 1.14d;
		        case SlopeEnum.Easyhill:
			        return 0.92d;
		        case SlopeEnum.Steephill:
			        return 0.85d;
		        default:
			        throw new NotSupportedException("GetClover(): The slope [" + topography.ToString() + "] is not supported");
		    }
	    }

        /// <summary>
        /// A multiplier relative to flat land (1.0), doubling on steep hill.
        /// </summary>
        public static double GetMoveFactor(SlopeEnum topography)
	    {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 1.0;
		        case SlopeEnum.Rolling:
			        return 1.5;
		        case SlopeEnum.Easyhill:
			        return 1.7;
		        case SlopeEnum.Steephill:
			        return 2.0;
		        default:
			        throw new NotSupportedException("GetMoveFactor(): The slope [" + topography.ToString() + "] is not supported");
		    }
	    }

        /// <summary>
        /// Horizontal values are ten times the matching GetDefaultVerticalK values for Rolling,
        /// Easyhill and Steephill; Flat gives 0.5 here but 0 vertically.
        /// </summary>
        public static double GetDefaultHorizontalK(SlopeEnum topography)
	    {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 0.5;
		        case SlopeEnum.Rolling:
			        return 1.0;
		        case SlopeEnum.Easyhill:
			        return 1.5;
		        case SlopeEnum.Steephill:
			        return 2.0;
		        default:
			        throw new NotSupportedException("GetDefaultHorizontalK(): The slope [" + topography.ToString() + "] is not supported");
		    }
	    }

        public static double GetDefaultVerticalK(SlopeEnum topography)
	    {
		    switch (topography)
		    {
		        case SlopeEnum.Flat:
			        return 0;
		        case SlopeEnum.Rolling:
			        return 0.1;
		        case SlopeEnum.Easyhill:
			        return 0.15;
		        case SlopeEnum.Steephill:
			        return 0.2;
		        default:
			        throw new NotSupportedException("GetDefaultVerticalK(): The slope [" + topography.ToString() + "] is not supported");
		    }
	    }

        /// <summary>
        /// Not a switch: only Flat and Rolling give 2, and every other value, including any outside
        /// the four classes, gives 3 without throwing.
        /// </summary>
        public static int GetDefaultHydrophobicity(SlopeEnum topography)
        {
            if (topography == SlopeEnum.Rolling || topography == SlopeEnum.Flat)
		    {
		        return 2;
		    }

		    return 3;
	    }
    }
}
