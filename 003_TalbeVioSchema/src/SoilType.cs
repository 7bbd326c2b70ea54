namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class BlockTypeSoil {

        private SoilDescriptionType soilDescriptionField;

        private SoilTypeType soilTypeField;

        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilDescriptionType SoilDescription {
            get {
                if ((this.soilDescriptionField == null)) {
                    this.soilDescriptionField = new SoilDescriptionType();
                }
                return this.soilDescriptionField;
            }
            set {
                this.soilDescriptionField = value;
            }
        }

        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilTypeType SoilType {
            get {
                if ((this.soilTypeField == null)) {
                    this.soilTypeField = new SoilTypeType();
                }
                return this.soilTypeField;
            }
            set {
                this.soilTypeField = value;
            }
        }

        private SoilTestsType soilTestsField;

        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilTestsType SoilTests {
            get {
                if ((this.soilTestsField == null)) {
                    this.soilTestsField = new SoilTestsType();
                }
                return this.soilTestsField;
            }
            set {
                this.soilTestsField = value;
            }
        }

        private SoilSettingsType soilSettingsField;

        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilSettingsType SoilSettings {
            get {
                if ((this.soilSettingsField == null)) {
                    this.soilSettingsField = new SoilSettingsType();
                }
                return this.soilSettingsField;
            }
            set {
                this.soilSettingsField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilDescriptionType {

        private SoilGroupEnum soilGroupField;

        private bool soilGroupFieldSpecified;

        private SoilOrderEnum soilOrderField;

        private bool soilOrderFieldSpecified;

        private SoilTextureEnum topSoilTextureField;

        private bool topSoilTextureFieldSpecified;

        private bool isStonyField;

        private bool isStonyFieldSpecified;

        private bool isCompactedField;

        private bool isCompactedFieldSpecified;

        private SoilTextureGroupEnum textureGroupField;

        private bool textureGroupFieldSpecified;

        private ParentMaterialEnum parentMaterialField;

        private bool parentMaterialFieldSpecified;

        private DepthLayersEnum depthToStonesField;

        private bool depthToStonesFieldSpecified;

        [XmlAttributeAttribute()]
        public SoilGroupEnum SoilGroup {
            get {
                return this.soilGroupField;
            }
            set {
                this.soilGroupField = value;
                this.soilGroupFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool SoilGroupSpecified {
            get {
                return this.soilGroupFieldSpecified;
            }
            set {
                this.soilGroupFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public SoilOrderEnum SoilOrder {
            get {
                return this.soilOrderField;
            }
            set {
                this.soilOrderField = value;
                this.soilOrderFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool SoilOrderSpecified {
            get {
                return this.soilOrderFieldSpecified;
            }
            set {
                this.soilOrderFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public SoilTextureEnum TopSoilTexture {
            get {
                return this.topSoilTextureField;
            }
            set {
                this.topSoilTextureField = value;
                this.topSoilTextureFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TopSoilTextureSpecified {
            get {
                return this.topSoilTextureFieldSpecified;
            }
            set {
                this.topSoilTextureFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool IsStony {
            get {
                return this.isStonyField;
            }
            set {
                this.isStonyField = value;
                this.isStonyFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IsStonySpecified {
            get {
                return this.isStonyFieldSpecified;
            }
            set {
                this.isStonyFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool IsCompacted {
            get {
                return this.isCompactedField;
            }
            set {
                this.isCompactedField = value;
                this.isCompactedFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IsCompactedSpecified {
            get {
                return this.isCompactedFieldSpecified;
            }
            set {
                this.isCompactedFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public SoilTextureGroupEnum TextureGroup {
            get {
                return this.textureGroupField;
            }
            set {
                this.textureGroupField = value;
                this.textureGroupFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TextureGroupSpecified {
            get {
                return this.textureGroupFieldSpecified;
            }
            set {
                this.textureGroupFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public ParentMaterialEnum ParentMaterial {
            get {
                return this.parentMaterialField;
            }
            set {
                this.parentMaterialField = value;
                this.parentMaterialFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ParentMaterialSpecified {
            get {
                return this.parentMaterialFieldSpecified;
            }
            set {
                this.parentMaterialFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public DepthLayersEnum DepthToStones
        {
            get
            {
                return this.depthToStonesField;
            }
            set
            {
                this.depthToStonesField = value;
                this.depthToStonesFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DepthToStonesSpecified
        {
            get
            {
                return this.depthToStonesFieldSpecified;
            }
            set
            {
                this.depthToStonesFieldSpecified = value;
            }
        }

        public double GetKReserveFromKc(double kc) {
            return 10.993*System.Math.Pow(kc, 2.3555);
        }

        [ValidationRequired()]
        public void ValidateProfile(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (!TextureGroupSpecified && IsSoilTextureGroupRequired())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDescriptionType.Profile", "Soil texture is required for this block");
            }

            if (ParentMaterial != ParentMaterialEnum.Undefined && DepthToStones == DepthLayersEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDescriptionType.DepthToStones", "Depth to stones must be provided if a non-standard layer has been selected");
            }
        }

        [ValidationRequired()]
        public void ValidateSoilGroup(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (SoilGroup == SoilGroupEnum.NotSet && SoilOrder == SoilOrderEnum.NotSet)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDescriptionType.SoilGroup", "One of SoilGroup or SoilOrder must be defined for each block requiring soil information");
            }
        }

        public bool IsSoilTextureGroupRequired() {
            var soilGroup = this.SoilGroup;
            if (soilGroup == default(SoilGroupEnum) && this.SoilOrder != default(SoilOrderEnum))
            {
                soilGroup = this.GetRelatedSoilGroup(this.SoilOrder);
            }
            switch (soilGroup)
            {
                case SoilGroupEnum.Sedimentary:
                case SoilGroupEnum.RecentYGEBGE:
                    return true;
            }
            return this.SoilOrder == SoilOrderEnum.Recent || this.SoilOrder == SoilOrderEnum.Brown;
        }

        public SoilGroupEnum GetRelatedSoilGroup(SoilOrderEnum order) {
            switch (order)
            {
                case SoilOrderEnum.Brown:
                case SoilOrderEnum.Gley:
                case SoilOrderEnum.Melanic:
                case SoilOrderEnum.Ultic:
                    return SoilGroupEnum.Sedimentary;
                case SoilOrderEnum.Allophanic:
                case SoilOrderEnum.Granular:
                case SoilOrderEnum.Oxidic:
                    return SoilGroupEnum.Volcanic;
                case SoilOrderEnum.Pumice:
                    return SoilGroupEnum.Pumice;
                case SoilOrderEnum.Podzol:
                    return SoilGroupEnum.Podzol;
                case SoilOrderEnum.Organic:
                    return SoilGroupEnum.Peat;
                case SoilOrderEnum.Pallic:
                case SoilOrderEnum.Recent:
                case SoilOrderEnum.Semiarid:
                    return SoilGroupEnum.RecentYGEBGE;
                default:
                    return SoilGroupEnum.NotSet;
            }
        }
    }
}
