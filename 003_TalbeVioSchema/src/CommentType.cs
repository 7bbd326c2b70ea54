/*
 * Holds report comments for XML serialization as a tree: each CommentType carries text plus child
 * comments of the same type, so nesting depth is unbounded. CommentChangeInSoilReportType adds a
 * sampling depth and sample strings, and the XmlInclude lets the serializer accept it wherever a
 * CommentType is declared. Both list getters create their list on first read, so they return null
 * only after null is assigned.
 */
namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CommentChangeInSoilReportType))]
	public class CommentType {
		
		private string commentField;
		
		private List<CommentType> commentsField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Comment {
			get {
				return this.commentField;
			}
			set {
				this.commentField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Sub", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<CommentType> SubComments {
			get {
				// Reading this property allocates an empty list, so a serialized comment that
				// never had children can still carry an empty SubComments element.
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
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class CommentChangeInSoilReportType : CommentType {
		
		/// <summary>
		/// Being a double attribute, it always has a value; an unset depth is written as 0.
		/// </summary>
		private double samplingDepthField;
		
		private List<string> sampleField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double SamplingDepth {
			get {
				return this.samplingDepthField;
			}
			set {
				this.samplingDepthField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Sample", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<string> Samples {
			get {
				// Created on first read like SubComments; each string becomes a Sample item
				// element.
				if ((this.sampleField == null)) {
					this.sampleField = new List<string>();
				}
				return this.sampleField;
			}
			set {
				this.sampleField = value;
			}
		}
	}
}
