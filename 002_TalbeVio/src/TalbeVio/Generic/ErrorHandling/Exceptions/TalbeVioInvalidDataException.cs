/*
 * Exception for invalid or missing input data; the message-only constructor chains through the
 * message-plus-inner one to the id-taking one, so each ends with an empty id unless one is given.
 */
using System;
using System.Runtime.Serialization;

namespace TalbeVio.Generic.ErrorHandling.Exceptions
{
	[Serializable()]
	internal class TalbeVioInvalidDataException : TalbeVioException
	{
		public string ID {
			get { return _id; }
		}
		private string _id = string.Empty;

		public TalbeVioInvalidDataException() : base() { }

		public TalbeVioInvalidDataException(string message) : this(message, null) { }
		
		public TalbeVioInvalidDataException(string message, System.Exception inner) : this(string.Empty, message, inner) { }

		/// <summary>
		/// The id goes to the base class's Id; the parameterless constructor skips this chain
		/// entirely.
		/// </summary>
		public TalbeVioInvalidDataException(string id, string message, System.Exception inner)
			: base(id, message, inner) { }

		protected TalbeVioInvalidDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
