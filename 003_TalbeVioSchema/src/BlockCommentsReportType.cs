namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class BlockCommentsReportType : BlockReportType {
		
		private List<CommentType> commentsField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<CommentType> Comments {
			get {
				if ((this.commentsField == null)) {
					this.commentsField = new List<CommentType>();
				}
				return this.commentsField;
			}
			set {
				this.commentsField = value;
			}
		}
	}
}
