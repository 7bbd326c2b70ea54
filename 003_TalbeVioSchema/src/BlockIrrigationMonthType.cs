using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    [XmlIncludeAttribute(typeof(BlockIrrigationMonthType))]
    [XmlIncludeAttribute(typeof(HortBlockIrrigationMonthType))]
    public class GenericBlockIrrigationMonthType : MonthAllocationType
    {
        private int amount_mmField;

        private bool amount_mmFieldSpecified;

        [XmlAttributeAttribute()]
        public int Amount_mm
        {
            get
            {
                return this.amount_mmField;
            }
            set
            {
                this.amount_mmField = value;
                this.amount_mmFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool Amount_mmSpecified
        {
            get
            {
                return this.amount_mmFieldSpecified;
            }
            set
            {
                this.amount_mmFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public virtual void ValidateAmount(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Amount_mm < 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "GenericBlockIrrigationMonthType.Amount",
                        "Block irrigation month amount must be greater or equal to than 0");
            }
            
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    public class BlockIrrigationMonthType : GenericBlockIrrigationMonthType
    {
        private IrrigationMethodEnum irrigationMethodField;

        private bool irrigationMethodFieldSpecified;

        [XmlAttributeAttribute()]
        public IrrigationMethodEnum IrrigationMethod
        {
            get
            {
                return this.irrigationMethodField;
            }
            set
            {
                this.irrigationMethodField = value;
                this.irrigationMethodFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IrrigationMethodSpecified
        {
            get
            {
                return this.irrigationMethodFieldSpecified;
            }
            set
            {
                this.irrigationMethodFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public virtual void ValidateIrrigationMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (IrrigationMethod == IrrigationMethodEnum.None)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "BlockIrrigationMonthType.IrrigationMethod",
                        "Block irrigation method is required");
            }
        }

        [ValidationRequired]
        public override void ValidateAmount(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (IrrigationMethod == IrrigationMethodEnum.ActivelyManaged && this.Amount_mm > 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "BlockIrrigationMonthType.ActivelyManaged",
                        string.Format("Block irrigation rate must be 0 when the irrigation management option {0} is used on month {1}", IrrigationMethod, Month));
            }

        }

    }

    
}
