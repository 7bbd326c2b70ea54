namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefMonthlyStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepMonthlyStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyGoatStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyReplacementStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyMonthlyStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerMonthlyStockClassType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyStockClassType))]
    public class StockClassType : OverseerObjectIDType {

        private System.Collections.Generic.List<MonthNumbersType> listOfMonthNumbersField;

        private SexEnum sexField;

        private bool sexFieldSpecified;

        private int startAge_monthsField;

        private bool startAge_monthsFieldSpecified;

        private int startWeight_kgField;

        private bool startWeight_kgFieldSpecified;

        private int endWeight_kgField;

        private bool endWeight_kgFieldSpecified;

        private int maxWeight_kgField;

        private bool maxWeight_kgFieldSpecified;

        private int carcassWeight_kgField;

        private bool carcassWeight_kgFieldSpecified;

        private bool breedingField;

        private bool breedingFieldSpecified;

        private ReproStatusEnum reproStatusField;

        private bool reproStatusFieldSpecified;

        private bool matureField;

        private bool matureFieldSpecified;

        private bool mixedAgeField;

        private bool mixedAgeFieldSpecified;

        private EnterpriseMobFateEnum fateField;

        private bool fateFieldSpecified;

        private EnterpriseMobSourceEnum sourceField;

        private bool sourceFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthNumbers", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<MonthNumbersType> ListOfMonthNumbers {
            get {
                if((this.listOfMonthNumbersField == null)) {
                    this.listOfMonthNumbersField = new System.Collections.Generic.List<MonthNumbersType>();
                }
                return this.listOfMonthNumbersField;
            }
            set {
                this.listOfMonthNumbersField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TalbeVio.Schema.EnterpriseMobSourceEnum Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
                this.sourceFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SourceSpecified {
            get {
                return this.sourceFieldSpecified;
            }
            set {
                this.sourceFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TalbeVio.Schema.EnterpriseMobFateEnum Fate {
            get {
                return this.fateField;
            }
            set {
                this.fateField = value;
                this.fateFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FateSpecified {
            get {
                return this.fateFieldSpecified;
            }
            set {
                this.fateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SexEnum Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
                this.sexFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SexSpecified {
            get {
                return this.sexFieldSpecified;
            }
            set {
                this.sexFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StartAge_months {
            get {
                return this.startAge_monthsField;
            }
            set {
                this.startAge_monthsField = value;
                this.startAge_monthsFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartAge_monthsSpecified {
            get {
                return this.startAge_monthsFieldSpecified;
            }
            set {
                this.startAge_monthsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StartWeight_kg {
            get {
                return this.startWeight_kgField;
            }
            set {
                this.startWeight_kgField = value;
                this.startWeight_kgFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartWeight_kgSpecified {
            get {
                return this.startWeight_kgFieldSpecified;
            }
            set {
                this.startWeight_kgFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EndWeight_kg {
            get {
                return this.endWeight_kgField;
            }
            set {
                this.endWeight_kgField = value;
                this.endWeight_kgFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndWeight_kgSpecified {
            get {
                return this.endWeight_kgFieldSpecified;
            }
            set {
                this.endWeight_kgFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxWeight_kg {
            get {
                return this.maxWeight_kgField;
            }
            set {
                this.maxWeight_kgField = value;
                this.maxWeight_kgFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxWeight_kgSpecified {
            get {
                return this.maxWeight_kgFieldSpecified;
            }
            set {
                this.maxWeight_kgFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CarcassWeight_kg {
            get {
                return this.carcassWeight_kgField;
            }
            set {
                this.carcassWeight_kgField = value;
                this.carcassWeight_kgFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarcassWeight_kgSpecified {
            get {
                return this.carcassWeight_kgFieldSpecified;
            }
            set {
                this.carcassWeight_kgFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Breeding {
            get {
                return this.breedingField;
            }
            set {
                this.breedingField = value;
                this.breedingFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreedingSpecified {
            get {
                return this.breedingFieldSpecified;
            }
            set {
                this.breedingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ReproStatusEnum ReproStatus {
            get {
                return this.reproStatusField;
            }
            set {
                this.reproStatusField = value;
                this.reproStatusFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReproStatusSpecified {
            get {
                return this.reproStatusFieldSpecified;
            }
            set {
                this.reproStatusFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Mature {
            get {
                return this.matureField;
            }
            set {
                this.matureField = value;
                this.matureFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MatureSpecified {
            get {
                return this.matureFieldSpecified;
            }
            set {
                this.matureFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MixedAge {
            get {
                return this.mixedAgeField;
            }
            set {
                this.mixedAgeField = value;
                this.mixedAgeFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MixedAgeSpecified {
            get {
                return this.mixedAgeFieldSpecified;
            }
            set {
                this.mixedAgeFieldSpecified = value;
            }
        }

        public bool IsWeaned() {
            return Source == TalbeVio.Schema.EnterpriseMobSourceEnum.WeanedFromFarm && Mature == false;
        }

        [ValidationRequired()]
        public virtual void ValidateCarcassWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if(CarcassWeight_kg > 0 && EndWeight_kg > 0) {
                if(CarcassWeight_kg > .7 * EndWeight_kg) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "StockClassType.CarcassWeightTooHigh", string.Format("Carcass weight for stock class with ID [{0}] should be less than 70% the end weight", ID));
                } else if(CarcassWeight_kg < .3 * EndWeight_kg) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "StockClassType.CarcassWeightTooLow", string.Format("Carcass weight for stock class with ID [{0}] should be greater than 30% the end weight", ID));
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefMonthlyStockClassType))]
    public class BeefStockClassType : StockClassType {

        private BeefBreedEnum breedField;

        private bool breedFieldSpecified;

        private bool matedField;

        private bool matedFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BeefBreedEnum Breed {
            get {
                return this.breedField;
            }
            set {
                this.breedField = value;
                this.breedFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreedSpecified {
            get {
                return this.breedFieldSpecified;
            }
            set {
                this.breedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Mated {
            get {
                return this.matedField;
            }
            set {
                this.matedField = value;
                this.matedFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MatedSpecified {
            get {
                return this.matedFieldSpecified;
            }
            set {
                this.matedFieldSpecified = value;
            }
        }
    }
}
