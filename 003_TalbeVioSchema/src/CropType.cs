using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    public class CropType
    {
        private AnimalGrazingType _animalGrazing;

        public CropType()
        {
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AnimalGrazingType AnimalGrazingPasture
        {
            get
            {
                if (_animalGrazing == null)
                {
                    _animalGrazing = new AnimalGrazingType();
                }

                return _animalGrazing;
            }
            set { _animalGrazing = value; }
        }

        private CropCategoriesEnum categoryField;

        private bool categoryFieldSpecified;

        private double productYieldField;

        private bool productYieldFieldSpecified;

        private bool chineseCutField;

        private bool chineseCutFieldSpecified;

        private TillagesEnum cultivationPracticeField;

        private bool cultivationPracticeFieldSpecified;

        private CropResiduesEnum residualDisposalMethodField;

        private bool residualDisposalMethodFieldSpecified;

        private int olsenPField;

        private bool olsenPFieldSpecified;

        private int qTKField;

        private bool qTKFieldSpecified;

        private int qTCaField;

        private bool qTCaFieldSpecified;

        private int qTMgField;

        private bool qTMgFieldSpecified;

        private int qTNaField;

        private bool qTNaFieldSpecified;

        private CropSeqNumEnum cropSeqNumberField;

        private bool cropSeqNumberFieldSpecified;

        [XmlAttributeAttribute()]
        public CropCategoriesEnum Category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
                this.categoryFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CategorySpecified
        {
            get
            {
                return this.categoryFieldSpecified;
            }
            set
            {
                this.categoryFieldSpecified = value;
            }
        }

        /// <summary>
        /// area/t, silage,hay yield per 
        /// </summary>
        [XmlAttributeAttribute()]
        public double ProductYield
        {
            get
            {
                return this.productYieldField;
            }
            set
            {
                this.productYieldField = value;
                this.productYieldFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ProductYieldSpecified
        {
            get
            {
                return this.productYieldFieldSpecified;
            }
            set
            {
                this.productYieldFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool ChineseCut
        {
            get
            {
                return this.chineseCutField;
            }
            set
            {
                this.chineseCutField = value;
                this.chineseCutFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ChineseCutSpecified
        {
            get
            {
                return this.chineseCutFieldSpecified;
            }
            set
            {
                this.chineseCutFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public TillagesEnum CultivationPractice
        {
            get
            {
                return this.cultivationPracticeField;
            }
            set
            {
                this.cultivationPracticeField = value;
                this.cultivationPracticeFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CultivationPracticeSpecified
        {
            get
            {
                return this.cultivationPracticeFieldSpecified;
            }
            set
            {
                this.cultivationPracticeFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public CropResiduesEnum ResidualDisposalMethod
        {
            get
            {
                return this.residualDisposalMethodField;
            }
            set
            {
                this.residualDisposalMethodField = value;
                this.residualDisposalMethodFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ResidualDisposalMethodSpecified
        {
            get
            {
                return this.residualDisposalMethodFieldSpecified;
            }
            set
            {
                this.residualDisposalMethodFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int OlsenP
        {
            get
            {
                return this.olsenPField;
            }
            set
            {
                this.olsenPField = value;
                this.olsenPFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool OlsenPSpecified
        {
            get
            {
                return this.olsenPFieldSpecified;
            }
            set
            {
                this.olsenPFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int QTK
        {
            get
            {
                return this.qTKField;
            }
            set
            {
                this.qTKField = value;
                this.qTKFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool QTKSpecified
        {
            get
            {
                return this.qTKFieldSpecified;
            }
            set
            {
                this.qTKFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int QTCa
        {
            get
            {
                return this.qTCaField;
            }
            set
            {
                this.qTCaField = value;
                this.qTCaFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool QTCaSpecified
        {
            get
            {
                return this.qTCaFieldSpecified;
            }
            set
            {
                this.qTCaFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int QTMg
        {
            get
            {
                return this.qTMgField;
            }
            set
            {
                this.qTMgField = value;
                this.qTMgFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool QTMgSpecified
        {
            get
            {
                return this.qTMgFieldSpecified;
            }
            set
            {
                this.qTMgFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int QTNa
        {
            get
            {
                return this.qTNaField;
            }
            set
            {
                this.qTNaField = value;
                this.qTNaFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool QTNaSpecified
        {
            get
            {
                return this.qTNaFieldSpecified;
            }
            set
            {
                this.qTNaFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public CropSeqNumEnum CropSeqNumber
        {
            get
            {
                return this.cropSeqNumberField;
            }
            set
            {
                this.cropSeqNumberField = value;
                this.cropSeqNumberFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CropSeqNumberSpecified
        {
            get
            {
                return this.cropSeqNumberFieldSpecified;
            }
            set
            {
                this.cropSeqNumberFieldSpecified = value;
            }
        }

        public void ValidateDataWhenNoCropSequenceNumber(CropDetailMonthType cropDetails, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            Action<string, string> addError = (key, prefix) =>
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                            key,
                            string.Format("{0} has been entered but no CropSeqNumber defined for crop detail with ID {1}", prefix, cropDetails.ID));
                };

            if (this.CropSeqNumber == CropSeqNumEnum.Undefined)
            {
                var productYield = this.ProductYield;
                if (productYield > 0)
                {
                    addError("CropType.NoCropSequenceProductYield", "Yield");
                    return;
                }

                var chineseCut = this.ChineseCut;
                if (chineseCut)
                {
                    addError("CropType.NoCropSequenceChineseCut", "Chinese cut");
                    return;
                }

                var cultivationPractice = this.CultivationPractice;
                if (cultivationPractice != TillagesEnum.None)
                {
                    addError("CropType.NoCropSequenceCultivation", "Cultivation practice method [" + this.CultivationPractice.ToString() + "]");
                    return;
                }

                var residualDisposalMethod = this.ResidualDisposalMethod;
                if (residualDisposalMethod != CropResiduesEnum.Undefined)
                {
                    addError("CropType.NoCropSequenceCultivation", string.Format("Residual disposal method [{0}]", this.ResidualDisposalMethod));
                    return;
                }

                var olsenP = this.OlsenP;
                if (olsenP > 0)
                {
                    addError("CropType.NoCropSequenceOlsenP", string.Format("Olsen P"));
                    return;
                }

                var qtK = this.QTK;
                if (qtK > 0)
                {
                    addError("CropType.NoCropSequenceQTK", string.Format("QTK"));
                    return;
                }

                var qtCa = this.QTCa;
                if (qtCa > 0)
                {
                    addError("CropType.NoCropSequenceQTCa", string.Format("QTCa"));
                    return;
                }

                var qtMg = this.QTMg;
                if (qtMg > 0)
                {
                    addError("CropType.NoCropSequenceQTMg", string.Format("QTMg"));
                    return;
                }

                var qtNa = this.QTNa;
                if (qtNa > 0)
                {
                    addError("CropType.NoCropSequenceQTNa", string.Format("QTNa"));
                    return;
                }
            }

        }
        
        public void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.Category == CropCategoriesEnum.Undefined || this.CropSeqNumber == CropSeqNumEnum.Undefined)
            {
                if (this.Category == CropCategoriesEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "CropType.Category",
                        string.Format("Crop sowen items must have a category"));
                    return;
                }
                if (this.CropSeqNumber == CropSeqNumEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "CropType.TypeOfCrop",
                        string.Format("Crop sowen items must have a CropSeqNumber"));
                    return;
                }

            }
            else if (Category != CropCategoriesEnum.Pasture)
            {

                if (CultivationPractice == TillagesEnum.None)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "CropType.CultivationPractice",
                        string.Format("Crop sowen items must have a cultivation practic for {0} category", this.Category));
                }


                if (Category != CropCategoriesEnum.GreenManure)
                {
                    if (CropSeqNumber != CropSeqNumEnum.Annualryegrass && ProductYield <= 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys,
                            "CropType.ProductYield",
                            string.Format("Crop sowen items must have a Product yield for {0} category", this.Category));
                    }

                    if (Category != CropCategoriesEnum.Fodder && Category != CropCategoriesEnum.Forages && ResidualDisposalMethod == CropResiduesEnum.Undefined)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys,
                            "CropType.ResidualDisposal",
                            string.Format("Crop sowen items must have a Residual disposal method for {0} category", this.Category));
                    }
                }
            }
        }
    }
}
