/*
 * Estimates and checks how much of a supplement was used. A subclass wraps one SupplementType,
 * GetAmountUsed reads its quantity, and Validate passes each problem it finds to
 * SchemaValidationHelper.AddError rather than stopping at the first. The bale method checks the
 * bale count first, then the packaging method. For round bales and all other packaging methods, it
 * accepts either bale equivalents or a full set of dimensions.
 */
namespace TalbeVio.Schema.Logic.Resources.Supplements
{
    /// <summary>
    /// Subclasses receive the supplement at construction and read it through Supplement, which
    /// cannot be replaced afterwards because its setter is private.
    /// </summary>
    abstract class EstimationMethod
    {
        protected SupplementType Supplement { get; private set; }

        protected EstimationMethod(SupplementType supplement)
        {
            Supplement = supplement;
        }

        public abstract double GetAmountUsed();
        public abstract void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys);
    }

    class EstimationMethodBales : EstimationMethod
    {
        public EstimationMethodBales(SupplementType supplement)
            : base(supplement)
        { }

        public override double GetAmountUsed()
        {
            // Returns the bale count unchanged, widened to double; it is not range-checked here,
            // so only Validate catches a zero or negative count.
            return Supplement.NumberOfBales;
        }
        public override void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Checked on its own, before and apart from the packaging checks, so one Validate call
            // can add both this error and dimension errors.
            if(Supplement.NumberOfBales <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Bales.Amount"
                    , string.Format("Number of bales must be greater than 0 for Supplement {0}"
                        , Supplement.ID));
            }

            // With no packaging method, only this error is added and no dimension check runs.
            if(Supplement.PackagingMethod == PackagingMethodEnum.None)
            {                
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Bales.Packaging"
                    , string.Format("A packaging method is required for Supplement {0}", Supplement.ID));
                
            }
            else if (Supplement.PackagingMethod == PackagingMethodEnum.Roundbales)
            {
                ValidateRoundBales(errorHandler, errorKeys);            
            }
            else
            {
                // Every packaging method other than None and Roundbales goes through the
                // square-bale rules.
                ValidateSquareBales(errorHandler, errorKeys);             
            }
        }

        /// <summary>
        /// Round bales need only height and width. A positive BaleEquivalents satisfies the rule by
        /// itself. Otherwise both dimensions must be positive: if only one is given, an error names
        /// the missing one, and if neither is given, a single Bales.Dimensions error is added
        /// instead.
        /// </summary>
        private void ValidateRoundBales(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Supplement.BaleEquivalents > 0) return;

            if (Supplement.BaleHeight_cm > 0 && Supplement.BaleWidth_cm > 0)
            {
                return;
            }
            else if (Supplement.BaleHeight_cm > 0 || Supplement.BaleWidth_cm > 0)
            {
                // Example: height 120 and width 0 reaches this branch and adds only the
                // Bales.Width error.
                if(Supplement.BaleWidth_cm <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "Bales.Width", string.Format("Bale width is required for Supplement {0}", Supplement.ID));
                }
                if (Supplement.BaleHeight_cm <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "Bales.Height", string.Format("Bale height is required for Supplement {0}", Supplement.ID));
                }
            }
            else
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "Bales.Dimensions"
                    , string.Format("Either bale equivalents or bale dimensions are required for Supplement {0}. All values must be greater than 0", Supplement.ID));
            }
        }

        /// <summary>
        /// Same rule as round bales, with depth as a third required dimension; e.g. width 100,
        /// height 0, depth 0 adds the Bales.Height and Bales.Depth errors but not Bales.Width.
        /// </summary>
        private void ValidateSquareBales(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Supplement.BaleEquivalents > 0) return;
            
            if (Supplement.BaleWidth_cm > 0 && Supplement.BaleHeight_cm > 0 && Supplement.BaleDepth_cm > 0)
            {
                return;
            }
            else if (Supplement.BaleWidth_cm > 0 || Supplement.BaleHeight_cm > 0 || Supplement.BaleDepth_cm > 0)
            {
                if (Supplement.BaleWidth_cm <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "Bales.Width", string.Format("Bale width is required for Supplement {0}", Supplement.ID));
                }
                if (Supplement.BaleHeight_cm <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "Bales.Height", string.Format("Bale height is required for Supplement {0}", Supplement.ID));
                }
                if (Supplement.BaleDepth_cm <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "Bales.Depth", string.Format("Bale depth is required for Supplement {0}", Supplement.ID));
                }

            }
            else
            {
                // Reached only when BaleEquivalents and all three dimensions are zero or negative;
                // the one combined error replaces the three per-dimension ones.
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "Bales.Dimensions"
                    , string.Format("Either bale equivalents or bale dimensions are required for Supplement {0}. All values must be greater than 0", Supplement.ID));
            }
        }
    }
}
