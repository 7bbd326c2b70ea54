namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using TalbeVio.Schema.Logic;
    using System.Linq;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyGoatMonthlyStockClassType : DairyGoatStockClassType
    {
        public DairyGoatStockClassEnum GetStockClass()
        {
            if (!string.IsNullOrWhiteSpace(Name))
            {
                // if not empty then we use that instead
                if (EnumHelper.IsValidEnumFor<DairyGoatStockClassEnum>(Name))
                {
                    return EnumHelper.GetEnum<DairyGoatStockClassEnum>(Name);
                }
            }

            // if not found, it will be determined automatically
            DairyGoatStockClassEnum stockClass = DairyGoatStockClassEnum.Bucks;
            if (Sex == SexEnum.Female)
            {
                if (ReproStatus == ReproStatusEnum.Pregnant)
                {
                    stockClass = DairyGoatStockClassEnum.DoesMilking;
                }
                else if (ReproStatus == ReproStatusEnum.Lactating)
                {
                    stockClass = DairyGoatStockClassEnum.DoesMilkingAllYear;
                }
                else 
                {
                    // less than 9 months
                    stockClass = DairyGoatStockClassEnum.Replacements;
                }
            }
            else if (Sex == SexEnum.Male)
            {
                stockClass = DairyGoatStockClassEnum.Bucks;
            }
            else
            {
                throw new System.NotSupportedException(string.Format("Sex type [{0}]] is not supported for DairyGoat enterprises", Sex));
            }
            return stockClass;
        }

        public DairyGoatMonthlyStockClassType UpdateMob(DairyGoatStockClassEnum anClass, DairyGoatBreedEnum breed, EnterpriseMobArgs args)
        {
            // setup defaults according to validation rules
            Name = anClass.ToString();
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
            Breeding = true;
            Mature = false;
            MixedAge = false;
            Source = EnterpriseMobSourceEnum.Undefined;
            Fate = EnterpriseMobFateEnum.Undefined;

            switch (anClass)
            {
                case DairyGoatStockClassEnum.DoesMilking:
                    ReproStatus = ReproStatusEnum.Pregnant;
                    Sex = SexEnum.Female;
                    MixedAge = true;
                    Mature = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    break;
                case DairyGoatStockClassEnum.DoesMilkingAllYear:
                    ReproStatus = ReproStatusEnum.Lactating;
                    Sex = SexEnum.Female;
                    Mature = true;
                    MixedAge = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    break;
                case DairyGoatStockClassEnum.Replacements:
                    Sex = SexEnum.Female;
                    Mature = false;
                    CarcassWeight_kg = 0;
                    Source = args.Source;
                    break;
                case DairyGoatStockClassEnum.Bucks:
                    Sex = SexEnum.Male;
                    Mature = true;
                    MixedAge = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    break;
                case DairyGoatStockClassEnum.Undefined:
                    break;
            }

            #endregion  // Defaults for defined stock classes

            return this;
        }

        public static DairyGoatMonthlyStockClassType CreateMob(DairyGoatStockClassEnum stockClass, DairyGoatBreedEnum breed, EnterpriseMobArgs args)
        {
            var sc = new DairyGoatMonthlyStockClassType();
            return sc.UpdateMob(stockClass, breed, args);
        }


        [ValidationRequired]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // at least one month has number specified
            if (ListOfMonthNumbers.Sum(p => p.Number) == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatMonthlyStockClassType.StockNumbersPositive", string.Format("There must be at least one month with stock numbers greater than zero for dairy goat enterprise with ID {0}", ID));
            }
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
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatMonthlyStockClassType.StartAgeEndWeight", string.Format("At least start age or live weight start is required for dairy goat enterprise stock class with ID {0}", ID));
                }
            }
        }
    }
}
