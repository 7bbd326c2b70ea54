using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class UrineNitrogenLeachingType
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int EnterpriseID { get; set; }

        private System.Collections.Generic.List<MonthValueType> listOfWaterMovementField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<MonthValueType> WaterMovement
        {
            get
            {
                if ((this.listOfWaterMovementField == null))
                {
                    this.listOfWaterMovementField = new System.Collections.Generic.List<MonthValueType>();
                }
                return this.listOfWaterMovementField;
            }
            set
            {
                this.listOfWaterMovementField = value;
            }
        }

        private System.Collections.Generic.List<MonthValueType> listOfNitrogenAddedField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<MonthValueType> NitrogenAdded
        {
            get
            {
                if ((this.listOfNitrogenAddedField == null))
                {
                    this.listOfNitrogenAddedField = new System.Collections.Generic.List<MonthValueType>();
                }
                return this.listOfNitrogenAddedField;
            }
            set
            {
                this.listOfNitrogenAddedField = value;
            }
        }

        private System.Collections.Generic.List<MonthValueType> listOfNitrogenLeachedField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<MonthValueType> NitrogenLeached
        {
            get
            {
                if ((this.listOfNitrogenLeachedField == null))
                {
                    this.listOfNitrogenLeachedField = new System.Collections.Generic.List<MonthValueType>();
                }
                return this.listOfNitrogenLeachedField;
            }
            set
            {
                this.listOfNitrogenLeachedField = value;
            }
        }

        private System.Collections.Generic.List<MonthValueType> listOfNitrogenUptakeField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<MonthValueType> Uptake
        {
            get
            {
                if ((this.listOfNitrogenUptakeField == null))
                {
                    this.listOfNitrogenUptakeField = new System.Collections.Generic.List<MonthValueType>();
                }
                return this.listOfNitrogenUptakeField;
            }
            set
            {
                this.listOfNitrogenUptakeField = value;
            }
        }

        private System.Collections.Generic.List<MonthValueType> listOfNitrogenMoistureField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MonthItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<MonthValueType> Moisture
        {
            get
            {
                if ((this.listOfNitrogenMoistureField == null))
                {
                    this.listOfNitrogenMoistureField = new System.Collections.Generic.List<MonthValueType>();
                }
                return this.listOfNitrogenMoistureField;
            }
            set
            {
                this.listOfNitrogenMoistureField = value;
            }
        }
    }
}
