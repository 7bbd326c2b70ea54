namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using TalbeVio.Schema.Logic;
    using System.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyMonthlyStockClassType : DairyStockClassType
    {
        public DairyStockClassEnum GetStockClass()
        {
            if (!string.IsNullOrWhiteSpace(Name))
            {
                // if not empty then we use that instead
                if (EnumHelper.IsValidEnumFor<DairyStockClassEnum>(Name))
                {
                    return EnumHelper.GetEnum<DairyStockClassEnum>(Name);
                }
            }

            // if not found, it will be determined automatically
            DairyStockClassEnum stockClass = DairyStockClassEnum.Bulls;
            if (Sex == SexEnum.Female)
            {
                stockClass = DairyStockClassEnum.MilkingHerd;
            }
            else
            {
                stockClass = DairyStockClassEnum.Bulls;
            }
            return stockClass;
        }

        public DairyMonthlyStockClassType UpdateMob(DairyStockClassEnum anClass, DairyBreedEnum breed, EnterpriseMobArgs args)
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

            Mature = false;
            MixedAge = false;
            Source = EnterpriseMobSourceEnum.Undefined;
            Fate = EnterpriseMobFateEnum.Undefined;

            switch (anClass)
            {
                case DairyStockClassEnum.MilkingHerd:
                    ReproStatus = ReproStatusEnum.Lactating;
                    Sex = SexEnum.Female;
                    MixedAge = true;
                    Mature = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    Breeding = true;
                    break;
                case DairyStockClassEnum.Bulls:
                    Sex = SexEnum.Male;
                    MixedAge = true;
                    Mature = true;
                    CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                    Breeding = true;
                    break;
            }

            #endregion  // defaults for defined stock classes

            return this;
        }

        public static DairyMonthlyStockClassType CreateMob(DairyStockClassEnum stockClass, DairyBreedEnum breed, EnterpriseMobArgs args)
        {
            var sc = new DairyMonthlyStockClassType();
            return sc.UpdateMob(stockClass, breed, args);
        }

        [ValidationRequired]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // at least one month has number specified
            if (ListOfMonthNumbers.Sum(p => p.Number) == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyMonthlyStockClassType.StockNumbersPositive", string.Format("There must be at least one month with stock numbers greater than zero for dairy enterprise with ID {0}", ID));
            }
        }
    }
}
