namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "farm-engine.example")]
    public class EffluentFromPiggeryRuleType : ManagementRuleType {

        private bool pigSeparationField;
        private bool pigSeparationFieldSpecified;
        private PigTreatmentMethodEnum pigTreatmentMethodField;
        private bool pigTreatmentMethodFieldSpecified;
        private int baconersField;
        private bool baconersFieldSpecified;
        private int boarsField;
        private bool boarsFieldSpecified;
        private int drySowsField;
        private bool drySowsFieldSpecified;
        private int giltsField;
        private bool giltsFieldSpecified;
        private int lactatingSowsField;
        private bool lactatingSowsFieldSpecified;
        private int porkersField;
        private bool porkersFieldSpecified;
        private int weanersField;
        private bool weanersFieldSpecified;
        private bool pigImportedLiquid;
        private bool pigPond;

        [XmlAttribute()]
        public bool PigSeparation {
            get {
                return this.pigSeparationField;
            }
            set {
                this.pigSeparationField = value;
                this.pigSeparationFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool PigSeparationSpecified {
            get {
                return this.pigSeparationFieldSpecified;
            }
            set {
                this.pigSeparationFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public PigTreatmentMethodEnum PigTreatmentMethod {
            get {
                return this.pigTreatmentMethodField;
            }
            set {
                this.pigTreatmentMethodField = value;
                this.pigTreatmentMethodFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool PigTreatmentMethodSpecified {
            get {
                return this.pigTreatmentMethodFieldSpecified;
            }
            set {
                this.pigTreatmentMethodFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int Baconers {
            get {
                return this.baconersField;
            }
            set {
                this.baconersField = value;
                this.baconersFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool BaconersSpecified {
            get {
                return this.baconersFieldSpecified;
            }
            set {
                this.baconersFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int Boars {
            get {
                return this.boarsField;
            }
            set {
                this.boarsField = value;
                this.boarsFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool BoarsSpecified {
            get {
                return this.boarsFieldSpecified;
            }
            set {
                this.boarsFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int DrySows {
            get {
                return this.drySowsField;
            }
            set {
                this.drySowsField = value;
                this.drySowsFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool DrySowsSpecified {
            get {
                return this.drySowsFieldSpecified;
            }
            set {
                this.drySowsFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int Gilts {
            get {
                return this.giltsField;
            }
            set {
                this.giltsField = value;
                this.giltsFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool GiltsSpecified {
            get {
                return this.giltsFieldSpecified;
            }
            set {
                this.giltsFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int LactatingSows {
            get {
                return this.lactatingSowsField;
            }
            set {
                this.lactatingSowsField = value;
                this.lactatingSowsFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool LactatingSowsSpecified {
            get {
                return this.lactatingSowsFieldSpecified;
            }
            set {
                this.lactatingSowsFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int Porkers {
            get {
                return this.porkersField;
            }
            set {
                this.porkersField = value;
                this.porkersFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool PorkersSpecified {
            get {
                return this.porkersFieldSpecified;
            }
            set {
                this.porkersFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public int Weaners {
            get {
                return this.weanersField;
            }
            set {
                this.weanersField = value;
                this.weanersFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool WeanersSpecified {
            get {
                return this.weanersFieldSpecified;
            }
            set {
                this.weanersFieldSpecified = value;
            }
        }

        [XmlIgnore()]
        public bool PigImportedLiquid {
            get {
                return this.pigImportedLiquid;
            }
            set {
                this.pigImportedLiquid = value;
            }
        }

        [XmlIgnore()]
        public bool PigPond {
            get {
                return this.pigPond;
            }
            set {
                this.pigPond = value;
            }
        }

        public bool HasNumbers()
        {
            return (((((((this.Baconers 
                + this.Boars) 
                + this.DrySows) 
                + this.Gilts) 
                + this.LactatingSows) 
                + this.Porkers) 
                + this.Weaners) 
                > 0);
        }

        #region Definition Customisations

        [ValidationRequired]
        public void ValidateApplication(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            bool applicationExists = PigImportedLiquid || PigPond || PigSeparation;

            if (this.HasNumbers()) {
                if (!applicationExists) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.Application"
                        , "At least one type of piggery application must be selected");
                }
            }
            else if (applicationExists) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.Application"
                , "No imported piggery effluent applications should exist when pig numbers have not been entered");
            }
        }

        [ValidationRequired]
        public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (!this.HasNumbers())
            {
                if (PigImportedLiquid || PigPond || PigSeparation)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.Numbers"
                    , "At least one type of piggery application has been selected but no pig numbers have been entered");
                }
            }
        }

        [ValidationRequired]
        public void ValidateTreatmentMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.HasNumbers())
            {
                if (this.PigTreatmentMethod == PigTreatmentMethodEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.TreatmentMethod",
                        "Treatment method is required when pig numbers have been entered");
                    return;
                }

                if (this.PigTreatmentMethod == PigTreatmentMethodEnum.Fromsump)
                {
                    if (this.PigSeparation || this.PigPond)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.TreatmentMethod",
                            "Only liquid effluent application can be selected when treatment method of imported piggery effluent is Untreated slurry");
                    }
                }

                else if (this.PigTreatmentMethod == PigTreatmentMethodEnum.Ponds2weeks && this.PigPond)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.TreatmentMethod",
                            "Pond slurry application can only be selected when treatment method of imported piggery effluent is Screened + pond");
                }
            }
            else if (this.PigTreatmentMethod != PigTreatmentMethodEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "EffluentFromPiggeryRuleType.TreatmentMethod",
                    "Treatment method should be undefined when piggery numbers have not been entered");
            }
        }

        #endregion
    }
}
