namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using TalbeVio.Schema.Logic;
    using System.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyReplacementMonthlyStockClassType : DairyReplacementStockClassType
    {
        public DairyReplacementStockClassEnum GetStockClass()
        {
            // if not empty then we use that instead
            if (!string.IsNullOrWhiteSpace(Name))
            {
                if (EnumHelper.IsValidEnumFor<DairyReplacementStockClassEnum>(Name))
                {
                    return EnumHelper.GetEnum<DairyReplacementStockClassEnum>(Name);
                }
            }

            // if not found, it will be determined automatically
            DairyReplacementStockClassEnum stockClass = DairyReplacementStockClassEnum.HeiferReplacements;
            if (Sex == SexEnum.Female && ReproStatusSpecified)
            {
                stockClass = DairyReplacementStockClassEnum.HeiferReplacements;
            }
            else
            {
                stockClass = DairyReplacementStockClassEnum.CalvesWeanedMixedSex;
            }
            return stockClass;
        }

        public DairyReplacementMonthlyStockClassType UpdateMob(DairyReplacementStockClassEnum anClass, DairyBreedEnum breed, EnterpriseMobArgs args)
        {
            Name = anClass.ToString();
            Breed = breed;
            CarcassWeight_kg = args.CarcassWeight;
            EndWeight_kg = args.EndWeight;
            MaxWeight_kg = args.MaxWeight;
            StartWeight_kg = args.StartWeight;
            StartAge_months = args.StartAge;

            #region Defaults for defined stock classes

            // set defaults for certain scenarios
            // i.e. which weights and ages need to be zero etc
            Mature = false;
            MixedAge = false;
            Source = EnterpriseMobSourceEnum.Undefined;
            Fate = EnterpriseMobFateEnum.Undefined;

            switch (anClass)
            {
                case DairyReplacementStockClassEnum.HeiferReplacements:
                    Sex = SexEnum.Female;
                    Source = args.Source;
                    if (Source == EnterpriseMobSourceEnum.Purchased)
                    {
                        ReproStatus = ReproStatusEnum.Pregnant;
                    }
                    else
                    {
                        ReproStatus = ReproStatusEnum.None;
                    }
                    Fate = args.Fate;
                    break;
                case DairyReplacementStockClassEnum.CalvesWeanedMixedSex:
                    Sex = args.Sex;
                    CarcassWeight_kg = StartWeight_kg = StartAge_months = 0;
                    Fate = args.Fate;
                    StartAge_months = StartAge_months <= 0 ? 1 : StartAge_months;
                    Source = EnterpriseMobSourceEnum.WeanedFromFarm;
                    ReproStatusSpecified = false;
                    break;
            }

            #endregion  // Defaults for defined stock classes

            return this;
        }

        public static DairyReplacementMonthlyStockClassType CreateMob(DairyReplacementStockClassEnum stockClass, DairyBreedEnum breed, EnterpriseMobArgs args)
        {
            var sc = new DairyReplacementMonthlyStockClassType();
            return sc.UpdateMob(stockClass, breed, args);
        }

        [ValidationRequired]
        public void ValidateStartAgeAndWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Source != EnterpriseMobSourceEnum.Undefined && StartAge_months == 0 && StartWeight_kg == 0 && Source != EnterpriseMobSourceEnum.WeanedFromFarm)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyReplacementMonthlyStockClassType.StartAgeEndWeight", string.Format("At least start age or live weight start is required for dairy replacement stock class with ID {0}", ID));
            }
        }

        [ValidationRequired]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // at least one month has number specified
            if (ListOfMonthNumbers.Sum(p => p.Number) == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyReplacementMonthlyStockClassType.StockNumbersPositive", string.Format("There must be at least one month with stock numbers greater than zero for dairy replacement stock class with ID {0}", ID));
            }
        }

        [ValidationRequired]
        public void ValidateMaxAge(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int maxAge = new DairyReplacementEnterpriseType().MatureWeightAge;
            if (StartAge_months > maxAge)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyReplacementMonthlyStockClassType.MaxStartAge", string.Format("Age of dairy replacements must be less than {0} months", maxAge));
            }
        }
    }
}
