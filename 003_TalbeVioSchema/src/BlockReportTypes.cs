using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class BlockPastureProductionReportType : BlockReportType
    {
        private Int32 blockIdField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Int32 BlockID { get { return this.blockIdField; } set { this.blockIdField = value; } }

        private PastureProductionType pastureProductionField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public PastureProductionType Production
        {
            get
            {
                if (this.pastureProductionField == null)
                {
                    this.pastureProductionField = new PastureProductionType();
                }
                return this.pastureProductionField;
            }
            set { this.pastureProductionField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class BlockUrineNitrogenLeachingReportType : BlockReportType
    {
        private System.Int32 blockIdField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Int32 BlockID { get { return this.blockIdField; } set { this.blockIdField = value; } }

        private List<UrineNitrogenLeachingType> listOfUrineLeachingField;
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("UrineItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<UrineNitrogenLeachingType> UrineReport
        {
            get
            {
                if (this.listOfUrineLeachingField == null)
                {
                    this.listOfUrineLeachingField = new List<UrineNitrogenLeachingType>();
                }
                return this.listOfUrineLeachingField;
            }
            set { this.listOfUrineLeachingField = value; }
        }
    }
}
