using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DrenchProductType : AnimalHealthProductType {

        private MgSourceEnum mgMaterialField;
        
        private bool mgMaterialFieldSpecified;
        
        private int mgRate_gCowDayField;
        
        private bool mgRate_gCowDayFieldSpecified;
        
        private int mgNumberOfWeeksUsedField;
        
        private bool mgNumberOfWeeksUsedFieldSpecified;
        
        private int saltRate_gCowDayField;
        
        private bool saltRate_gCowDayFieldSpecified;
        
        private int saltNumberOfWeeksUsedField;
        
        private bool saltNumberOfWeeksUsedFieldSpecified;
        
        private int limeFlourRate_gCowDayField;
        
        private bool limeFlourRate_gCowDayFieldSpecified;
        
        private int limeFlourNumberOfWeeksUsedField;
        
        private bool limeFlourNumberOfWeeksUsedFieldSpecified;
        
        private int mgDusting_kghaYrField;
        
        private bool mgDusting_kghaYrFieldSpecified;
        
        private int saltDusting_kghaYrField;
        
        private bool saltDusting_kghaYrFieldSpecified;
        
        private int limeFlourDusting_kghaYrField;
        
        private bool limeFlourDusting_kghaYrFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MgSourceEnum MgMaterial {
            get { return this.mgMaterialField; }
            set {
                this.mgMaterialField = value;
                this.mgMaterialFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MgMaterialSpecified {
            get { return this.mgMaterialFieldSpecified; }
            set { this.mgMaterialFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgRate_gCowDay {
            get { return this.mgRate_gCowDayField; }
            set {
                this.mgRate_gCowDayField = value;
                this.mgRate_gCowDayFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MgRate_gCowDaySpecified {
            get { return this.mgRate_gCowDayFieldSpecified; }
            set { this.mgRate_gCowDayFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgNumberOfWeeksUsed {
            get { return this.mgNumberOfWeeksUsedField; }
            set {
                this.mgNumberOfWeeksUsedField = value;
                this.mgNumberOfWeeksUsedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MgNumberOfWeeksUsedSpecified {
            get { return this.mgNumberOfWeeksUsedFieldSpecified; }
            set { this.mgNumberOfWeeksUsedFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SaltRate_gCowDay {
            get { return this.saltRate_gCowDayField; }
            set {
                this.saltRate_gCowDayField = value;
                this.saltRate_gCowDayFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaltRate_gCowDaySpecified {
            get { return this.saltRate_gCowDayFieldSpecified; }
            set { this.saltRate_gCowDayFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SaltNumberOfWeeksUsed {
            get { return this.saltNumberOfWeeksUsedField; }
            set {
                this.saltNumberOfWeeksUsedField = value;
                this.saltNumberOfWeeksUsedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaltNumberOfWeeksUsedSpecified {
            get { return this.saltNumberOfWeeksUsedFieldSpecified; }
            set { this.saltNumberOfWeeksUsedFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LimeFlourRate_gCowDay {
            get { return this.limeFlourRate_gCowDayField; }
            set {
                this.limeFlourRate_gCowDayField = value;
                this.limeFlourRate_gCowDayFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeFlourRate_gCowDaySpecified {
            get { return this.limeFlourRate_gCowDayFieldSpecified; }
            set { this.limeFlourRate_gCowDayFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LimeFlourNumberOfWeeksUsed {
            get { return this.limeFlourNumberOfWeeksUsedField; }
            set {
                this.limeFlourNumberOfWeeksUsedField = value;
                this.limeFlourNumberOfWeeksUsedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeFlourNumberOfWeeksUsedSpecified {
            get { return this.limeFlourNumberOfWeeksUsedFieldSpecified; }
            set { this.limeFlourNumberOfWeeksUsedFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MgDusting_kghaYr {
            get { return this.mgDusting_kghaYrField; }
            set {
                this.mgDusting_kghaYrField = value;
                this.mgDusting_kghaYrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MgDusting_kghaYrSpecified {
            get { return this.mgDusting_kghaYrFieldSpecified; }
            set { this.mgDusting_kghaYrFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SaltDusting_kghaYr {
            get { return this.saltDusting_kghaYrField; }
            set {
                this.saltDusting_kghaYrField = value;
                this.saltDusting_kghaYrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaltDusting_kghaYrSpecified {
            get { return this.saltDusting_kghaYrFieldSpecified; }
            set { this.saltDusting_kghaYrFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LimeFlourDusting_kghaYr {
            get { return this.limeFlourDusting_kghaYrField; }
            set {
                this.limeFlourDusting_kghaYrField = value;
                this.limeFlourDusting_kghaYrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeFlourDusting_kghaYrSpecified {
            get { return this.limeFlourDusting_kghaYrFieldSpecified; }
            set { this.limeFlourDusting_kghaYrFieldSpecified = value; }
        }

        [ValidationRequired]
        public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (MgMaterial != MgSourceEnum.None) {
                if (MgRate_gCowDay == 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.MgRate", string.Format("The rate that Mg material is used required"));
                }
                if (MgNumberOfWeeksUsed == 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.MgWeeks", string.Format("The number of weeks for Mg material must be between 1 and 52 weeks of the year"));
                } else if (MgNumberOfWeeksUsed > 52) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.MgWeeks", string.Format("The number of weeks for Mg material cannot be greater than 52 for Drenching products"));
                }
            }

            if (SaltRate_gCowDay > 0) {                
                if (SaltNumberOfWeeksUsed == 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.SaltWeeks", string.Format("The number of weeks for Salt must be between 1 and 52 weeks of the year"));
                } else if (SaltNumberOfWeeksUsed > 52) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.SaltWeeks", string.Format("The number of weeks for Salt cannot be greater than 52 for Drenching products"));
                }

            } else {
                if (SaltNumberOfWeeksUsed > 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.SaltRate", string.Format("The rate of application for Salt is required"));
                }
            }

            if (LimeFlourRate_gCowDay > 0) {
                if (LimeFlourNumberOfWeeksUsed == 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.LimeWeeks", string.Format("The number of weeks for Lime must be between 1 and 52 weeks of the year"));
                    return;
                } else if (LimeFlourNumberOfWeeksUsed > 52) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.LimeWeeks", string.Format("The number of weeks for Lime flour cannot be greater than 52 for Drenching products"));
                    return;
                }
            } else {
                if (LimeFlourNumberOfWeeksUsed > 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DrenchProductType.LimeRate", string.Format("The rate of application for Lime flour is required"));
                }
            }
        }
    }
}
