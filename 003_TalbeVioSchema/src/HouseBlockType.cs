using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    [IgnoreOnValidation("Climate")]
    [IgnoreOnValidation("BlockEffluentApplication")]
    [IgnoreOnValidation("Soil")]
    public class HouseBlockType : BlockType
    {
        private int countOfResidentsField;

        private bool countOfResidentsFieldSpecified;

        private SewageDisposalEnum sewageDisposalMethodField;

        private bool sewageDisposalMethodFieldSpecified;

        private int percentCultivatedAreaField;

        private bool percentCultivatedAreaFieldSpecified;

        
        public override bool IsWetlandCatchmentAllowed()
        {
            return true;
        }

        [XmlIgnore]
        public override BlockTypeEnum TypeOfBlock { get { return BlockTypeEnum.House; } }

        [XmlAttributeAttribute()]
        public int CountOfResidents
        {
            get
            {
                return this.countOfResidentsField;
            }
            set
            {
                this.countOfResidentsField = value;
                this.countOfResidentsFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CountOfResidentsSpecified
        {
            get
            {
                return this.countOfResidentsFieldSpecified;
            }
            set
            {
                this.countOfResidentsFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public SewageDisposalEnum SewageDisposalMethod
        {
            get
            {
                return this.sewageDisposalMethodField;
            }
            set
            {
                this.sewageDisposalMethodField = value;
                this.sewageDisposalMethodFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool SewageDisposalMethodSpecified
        {
            get
            {
                return this.sewageDisposalMethodFieldSpecified;
            }
            set
            {
                this.sewageDisposalMethodFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int CultivatedAreaPercent
        {
            get
            {
                return this.percentCultivatedAreaField;
            }
            set
            {
                this.percentCultivatedAreaField = value;
                this.percentCultivatedAreaFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CultivatedAreaPercentSpecified
        {
            get
            {
                return this.percentCultivatedAreaFieldSpecified;
            }
            set
            {
                this.percentCultivatedAreaFieldSpecified = value;
            }
        }

        public void ValidateHouseBlock(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (DistanceFromCoast_km == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "HouseBlockType.DistanceFromCoast_km",
                    "Distance from coast is required");
            }

            if (CountOfResidents == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "HouseBlockType.Climate.CountOfResidents", "Number of people on property is required");
            }

            if (!SewageDisposalMethodSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "HouseBlockType.Climate.SewageDisposalMethod", "Sewage disposal method is required");
            }
        }
    }
}
