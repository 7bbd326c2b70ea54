using System.Collections.Generic;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ScenarioOtherValuesReportType : ScenarioReportType {
        
        private System.Collections.Generic.List<KeyNameValueReportType> valuesField;

        /// <summary>
        /// Adds a value only
        /// </summary>
        public void AddValue(string key, string defaultName, object value)
        {
            AddValue(key, defaultName, value, null);
        }

        public void AddValue(string key, string defaultName, object value, List<KeyNameValueReportType> subValues)
        {
            this.Values.Add(new KeyNameValueReportType()
                                {
                                    Key = key,
                                    Name = defaultName,
                                    Value = value.ToString(),
                                    SubValues = subValues
                                });
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<KeyNameValueReportType> Values {
            get {
                if ((this.valuesField == null)) {
                    this.valuesField = new System.Collections.Generic.List<KeyNameValueReportType>();
                }
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }
    }
}
