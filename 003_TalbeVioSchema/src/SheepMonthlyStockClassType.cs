namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using TalbeVio.Schema.Logic;
    using System.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SheepMonthlyStockClassType : SheepStockClassType
    {
        public SheepStockClassEnum GetStockClass()
        {
            if (!string.IsNullOrWhiteSpace(Name))
            {
                // if not empty then we use that instead
                if (EnumHelper.IsValidEnumFor<SheepStockClassEnum>(Name))
                {
                    return EnumHelper.GetEnum<SheepStockClassEnum>(Name);
                }
            }

            // if not found, it will be determined automatically
            SheepStockClassEnum stockClass = SheepStockClassEnum.BreedingEwesMixedAge;
            if (Sex == SexEnum.Female)
            {
                if (ReproStatus == ReproStatusEnum.Lactating || ReproStatus == ReproStatusEnum.Pregnant)
                {
                    // although LacPreg Mat CasetMixed does exist, it is interchageable with LacPreg Mat CasetNew in the report
                    // so we use Mixed Age as it's a breeding ewe
                    if (MixedAge && Mature)
                    {
                        stockClass = SheepStockClassEnum.BreedingEwesMixedAge;
                    }
                    else if (Mature)
                    {
                        // LacPreg Mat CasetNew
                        stockClass = SheepStockClassEnum.BreedingEwes;
                    }
                }
                else if (ReproStatus == ReproStatusEnum.None && MixedAge)
                {
                    // it's not breeding capacity (no lac nor preg), it's about how you count them at moment
                    // it's their reproductiveStatus NRR NRC NRN
                    // non replacement ewe and young ewe
                    stockClass = SheepStockClassEnum.EwesAndHoggets;
                }
                else if (Fate != EnterpriseMobFateEnum.Undefined)
                {
                    stockClass = SheepStockClassEnum.Lambs;
                }
                else 
                {
                    // otherwise we assume it's young
                    stockClass = SheepStockClassEnum.Hoggets;
                }
            }
            else if (Sex == SexEnum.Castrated) // wether
            {
                stockClass = SheepStockClassEnum.Wethers;
            }
            else if (Mature && MixedAge)
            {
                stockClass = SheepStockClassEnum.BreedingRams;
            }
            else if (Mature)
            {
                stockClass = SheepStockClassEnum.Rams;
            }
            else
            {
                stockClass = SheepStockClassEnum.Lambs;
            }

            return stockClass;
        }

        public SheepMonthlyStockClassType UpdateMob(SheepStockClassEnum stockClass, SheepBreedEnum breed, EnterpriseMobArgs args)
        {
            // setup defaults according to validation rules
            Name = stockClass.ToString();
            Breed = breed;
            ReproStatus = args.ReproductiveStatus;
            CarcassWeight_kg = args.CarcassWeight;
            EndWeight_kg = args.EndWeight;
            MaxWeight_kg = args.MaxWeight;
            StartWeight_kg = args.StartWeight;
            StartAge_months = args.StartAge;

            #region Defaults for defined stock classes

            // set defaults for certain scenarios
            // i.e. which weights and ages need to be zero etc
            MixedAge = false;
            Mature = false;
            Source = EnterpriseMobSourceEnum.Undefined;
            Fate = EnterpriseMobFateEnum.Undefined;

            switch (stockClass)
            {
                case SheepStockClassEnum.BreedingEwesMixedAge:
                    ReproStatus = ReproStatusEnum.Lactating;
                    Sex = SexEnum.Female;
                    MixedAge = true;
                    Mature = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    Breeding = true;
                    break;
                case SheepStockClassEnum.BreedingEwes:
                    ReproStatus = ReproStatusEnum.Lactating;
                    Sex = SexEnum.Female;
                    Mature = true;
                    CarcassWeight_kg = 0;
                    Breeding = true;
                    break;
                case SheepStockClassEnum.Hoggets:
                    Sex = SexEnum.Female;
                    Mated = args.Mated;
                    Source = args.Source;
                    CarcassWeight_kg = 0;
                    Breeding = true;
                    break;
                case SheepStockClassEnum.Lambs:
                    Sex = args.Sex;
                    Source = args.Source;
                    Fate = args.Fate;
                    Sex = args.Sex;
                    break;
                case SheepStockClassEnum.BreedingRams:
                    Sex = SexEnum.Male;
                    Mature = true;
                    MixedAge = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    Breeding = true;
                    break;
                case SheepStockClassEnum.EwesAndHoggets:
                    Sex = SexEnum.Female;
                    MixedAge = false;
                    ReproStatus = ReproStatusEnum.None;
                    Source = args.Source;
                    Fate = args.Fate;
                    break;
                case SheepStockClassEnum.Wethers:
                    Sex = SexEnum.Castrated;
                    Mature = true;
                    Source = args.Source;
                    Fate = args.Fate;
                    break;
                case SheepStockClassEnum.Rams:
                    Sex = SexEnum.Male;
                    Mature = true;
                    Source = args.Source;
                    Fate = args.Fate;
                    break;
                case SheepStockClassEnum.Undefined:
                    break;
            }

            #endregion  // defaults

            return this;
        }
        
        public static SheepMonthlyStockClassType CreateMob(SheepStockClassEnum stockClass, SheepBreedEnum breed, EnterpriseMobArgs args)
        {
            var sc = new SheepMonthlyStockClassType();
            return sc.UpdateMob(stockClass, breed, args);
        }

        [ValidationRequired]
        public void ValidateStartAgeAndWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // if it's either not mature or not mixed age
            // then we need starting age and/or weight
            if (!Mature || !MixedAge)
            {
                // however the condition for the error to occur is when none of the stock types are specified
                // but we are still assuming the class is not mature nor mixed age, 
                // in which we cannot define the age and weights of all the animals in that generic condition
                // so they will have to enter something
                // or if weaned is specified
                if (StartAge_months == 0 && StartWeight_kg == 0 && !IsWeaned())
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SheepMonthlyStockClassType.StartAgeEndWeight", string.Format("At least start age or live weight start is required for enterprise stock class with ID {0}", ID));
                }
            }
        }

        [ValidationRequired]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // at least one month has number specified
            if (ListOfMonthNumbers.Sum(p => p.Number) == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SheepMonthlyStockClassType.StockNumbersPositive", string.Format("There must be at least one month with stock numbers greater than zero for sheep enterprise with ID {0}", ID));
            }
        }
    }
}
