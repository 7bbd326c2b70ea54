namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Linq;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class BeefMonthlyStockClassType : BeefStockClassType {
        public BeefStockClassEnum GetStockClass() {
            if(!string.IsNullOrWhiteSpace(this.Name) && Logic.EnumHelper.IsValidEnumFor<BeefStockClassEnum>(this.Name)) {
                return Logic.EnumHelper.GetEnum<BeefStockClassEnum>(this.Name);
            }

            var result = TalbeVio.Schema.BeefStockClassEnum.Bulls;

            if (this.Sex == TalbeVio.Schema.SexEnum.Female) {
                if (this.ReproStatus == TalbeVio.Schema.ReproStatusEnum.Lactating) {
                    if (Mature && MixedAge) {
                        result = BeefStockClassEnum.CowsMixedAgeBreeding;
                    } else if (Mature) {
                        result = BeefStockClassEnum.CowsBreeding;
                    }
                } else if(ReproStatus == ReproStatusEnum.Pregnant) {
                    if (Mature && MixedAge) {
                        result = BeefStockClassEnum.DairyMilking;
                    } else {
                        result = BeefStockClassEnum.DairyReplacements;
                    }
                } else if(Mature) {
                    result = BeefStockClassEnum.HeifersAndCows;
                } else if(Breeding) {
                    result = BeefStockClassEnum.HeifersBreeding;
                } else {
                    result = BeefStockClassEnum.Weaners;
                }
            } else if(Sex == TalbeVio.Schema.SexEnum.Castrated) {
                result = BeefStockClassEnum.Steers;
            } else if(Sex == TalbeVio.Schema.SexEnum.Male) {
                if(Mature && MixedAge) {
                    result = BeefStockClassEnum.BullsBreeding;
                } else if(Mature) {
                    result = BeefStockClassEnum.Bulls;
                } else {
                    result = BeefStockClassEnum.Weaners;
                }
            } else {
                result = BeefStockClassEnum.Weaners;
            }

            return result;
        }

        public BeefMonthlyStockClassType UpdateMob(BeefStockClassEnum anClass, BeefBreedEnum breed, EnterpriseMobArgs args) {
            this.Name = anClass.ToString();
            this.Breed = breed;
            this.ReproStatus = args.ReproductiveStatus;
            
            this.CarcassWeight_kg = args.CarcassWeight;
            this.EndWeight_kg = args.EndWeight;
            this.MaxWeight_kg = args.MaxWeight;
            this.StartWeight_kg = args.StartWeight;
            this.StartAge_months = args.StartAge;

            this.Mated = false;
            this.Mature = false;
            this.MixedAge = false;
            this.Fate = EnterpriseMobFateEnum.Undefined;
            this.Source = EnterpriseMobSourceEnum.Undefined;
            

            switch (anClass) {
                case BeefStockClassEnum.CowsMixedAgeBreeding:
                    this.ReproStatus = ReproStatusEnum.Lactating;
                    this.Mature = true;
                    this.MixedAge = true;
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Breeding = true;

                    //carcass weight zero for mixed age breeding animals
                    this.CarcassWeight_kg = this.EndWeight_kg = this.StartWeight_kg = this.StartAge_months = 0;
                    
                    break;
                case BeefStockClassEnum.CowsBreeding:
                    this.ReproStatus = ReproStatusEnum.Lactating;
                    this.Mature = true;
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Breeding = true;

                    //carcass weight zero for cow breeding animals
                    this.CarcassWeight_kg = 0;
                    break;
                case BeefStockClassEnum.HeifersBreeding:
                    this.ReproStatus = ReproStatusEnum.None;
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Breeding = true;
                    this.Source = args.Source;
                    this.Mated = args.Mated;

                    //carcass weight zero for Heifers Breeding animals
                    this.CarcassWeight_kg = 0;
                    this.Fate = args.Fate;
                    break;
                case BeefStockClassEnum.BullsBreeding:
                    this.Sex = TalbeVio.Schema.SexEnum.Male;
                    this.MixedAge = true;
                    this.Mature = true;
                    this.Breeding = true;
                    //carcass weight zero for mixed age breeding animals
                    this.CarcassWeight_kg = this.EndWeight_kg = this.StartWeight_kg = this.StartAge_months = 0;

                    break;
                case BeefStockClassEnum.Weaners:
                    this.Fate = args.Fate;
                    this.Source = args.Source;
                    this.Sex = args.Sex;
                    break;
                case BeefStockClassEnum.HeifersAndCows:
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Mature = true;
                    this.Source = args.Source;
                    this.Fate = args.Fate;
                    break;
                case BeefStockClassEnum.Steers:
                    this.Sex = TalbeVio.Schema.SexEnum.Castrated;
                    this.Source = args.Source;
                    this.Fate = args.Fate;
                    break;
                case BeefStockClassEnum.Bulls:
                    this.Sex = TalbeVio.Schema.SexEnum.Male;
                    this.Mature = true;
                    this.Source = args.Source;
                    this.Fate = args.Fate;
                    break;
                case BeefStockClassEnum.DairyMilking:
                    this.ReproStatus = ReproStatusEnum.Pregnant;
                    this.MixedAge = true;
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Mature = true;
                    //carcass weight zero for mixed age breeding animals
                    this.CarcassWeight_kg = this.EndWeight_kg = this.StartWeight_kg = this.StartAge_months = 0;
                    break;
                case BeefStockClassEnum.DairyReplacements:
                    this.ReproStatus = ReproStatusEnum.Pregnant;
                    this.Sex = TalbeVio.Schema.SexEnum.Female;
                    this.Source = args.Source;
                    this.Fate = args.Fate;
                    break;
            }

            return this;
        }
        
        public static BeefMonthlyStockClassType CreateMob(BeefStockClassEnum stockClass, BeefBreedEnum breed, EnterpriseMobArgs args) {
            BeefMonthlyStockClassType result = new BeefMonthlyStockClassType();
            return result.UpdateMob(stockClass, breed, args);
        }

        [ValidationRequired()]
        public void ValidateStartAgeAndWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (!this.Mature || !this.MixedAge) {
                if (!IsWeaned() && StartAge_months == 0 && StartWeight_kg == 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BeefMonthlyStockClassType.StartAgeEndWeight", string.Format("At least start age or live weight start is required for enterprise stock class with ID {0}", ID));
                }
            }
        }

        private void ValidateMaximumWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if(MaxWeight_kg <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BeefMonthlyStockClassType.MaxWeight_kg", string.Format("Maximum weight is required for Beef enterprise stock class with ID {0}", ID));
            }
        }

        [ValidationRequired()]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if(ListOfMonthNumbers.Sum(p => p.Number) == 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BeefMonthlyStockClassType.StockNumbersPositive", string.Format("There must be at least one month with stock numbers greater than zero for beef enterprise with ID {0}", this.ID));
            }
        }
    }
}
