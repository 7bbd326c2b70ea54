namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"System.Xml", @"2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ScenarioCommentsReportType : ScenarioReportType {
        
        private System.Collections.Generic.List<CommentType> commentsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<CommentType> Comments {
            get {
                if ((this.commentsField == null)) {
                    this.commentsField = new System.Collections.Generic.List<CommentType>();
                }
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
    }
}
