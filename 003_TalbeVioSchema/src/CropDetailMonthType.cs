namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CropDetailMonthType : MonthAllocationType {

        private CropType cropField;

        private CropDefoliationGrazingType cropDefoliationGrazingField;

        private CropManagementEnum managementOptionField;

        private bool managementOptionFieldSpecified;

        private int irrigation_mmField;

        private bool irrigation_mmFieldSpecified;

        private IrrigationMethodEnum irrigationMethodField;

        private bool irrigationMethodFieldSpecified;

        private int idField;

        private bool idFieldSpecified;
        
        public CropDetailMonthType() : this(IdGenerator.NextId()) {
        }
        public CropDetailMonthType(int id) {
            this.ID = id;
        }
        
        [ValidationRequired()]
        public void ValidateCropDetails(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (ManagementOption != CropManagementEnum.Cropsown) {
                Crop.ValidateDataWhenNoCropSequenceNumber(this, errorHandler, errorKeys);
            }
            if(ManagementOption != CropManagementEnum.Defoliation) {
                if (CropDefoliationGrazing.HasData()) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazing.DataInvalid", string.Format("Data has been entered into Crop defoliation for Crop detail with ID {0} on month {1} but the management option set is {2}.  It should be {3}", ID, Month, ManagementOption, CropManagementEnum.Defoliation));
                }
            } else {
                if (ManagementOption == CropManagementEnum.Cropsown && Crop.CropSeqNumber != CropSeqNumEnum.Grazed && Crop.AnimalGrazingPasture.HasData()) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "AnimalGrazingPasture.DataInvalid", string.Format("Data has been entered into Animal grazing for Crop detail with ID {0} on month {1} but the crop sequence set is {2}.  It should be {3}", ID, Month, Crop.CropSeqNumber, CropSeqNumEnum.Grazed));
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public CropType Crop {
            get {
                if((this.cropField == null)) {
                    this.cropField = new CropType();
                }
                return this.cropField;
            }
            set {
                this.cropField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public CropDefoliationGrazingType CropDefoliationGrazing {
            get {
                if((this.cropDefoliationGrazingField == null)) {
                    this.cropDefoliationGrazingField = new CropDefoliationGrazingType();
                }
                return this.cropDefoliationGrazingField;
            }
            set {
                this.cropDefoliationGrazingField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CropManagementEnum ManagementOption {
            get {
                return this.managementOptionField;
            }
            set {
                this.managementOptionField = value;
                this.managementOptionFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManagementOptionSpecified {
            get {
                return this.managementOptionFieldSpecified;
            }
            set {
                this.managementOptionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Irrigation_mm {
            get {
                return this.irrigation_mmField;
            }
            set {
                this.irrigation_mmField = value;
                this.irrigation_mmFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Irrigation_mmSpecified {
            get {
                return this.irrigation_mmFieldSpecified;
            }
            set {
                this.irrigation_mmFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IrrigationMethodEnum IrrigationMethod {
            get {
                return this.irrigationMethodField;
            }
            set {
                this.irrigationMethodField = value;
                this.irrigationMethodFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrrigationMethodSpecified {
            get {
                return this.irrigationMethodFieldSpecified;
            }
            set {
                this.irrigationMethodFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.idFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IDSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserCropApplicationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropDetailMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserApplicationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HortBlockIrrigationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockIrrigationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenericBlockIrrigationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SolidEffluentApplicationMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinteringPadMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InShedFeedingMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedPadMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterStandOffMonthType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterGrazingOffMonthType))]
    public class MonthAllocationType {

        private MonthEnum monthField;

        private bool monthFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.monthFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }
    }
}
