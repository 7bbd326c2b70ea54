/*
 * Abstract base for the engine's exceptions, carrying a string Id alongside the standard message
 * and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace TalbeVio.Generic.ErrorHandling
{
	[Serializable()]
	internal abstract class TalbeVioException : Exception
	{
		public string Id { get { return _id; } }
		private string _id = string.Empty;

		protected TalbeVioException() { }

		protected TalbeVioException(string message)
			: this(message, null) { }

		protected TalbeVioException(string message, System.Exception inner)
			: this(string.Empty, message, inner) { }

		/// <summary>
		/// The shorter message overloads end here with an empty id, so Id is null only if a caller
		/// passes null explicitly.
		/// </summary>
		protected TalbeVioException(string id, string message, System.Exception inner)
			: base(message, inner)
		{
			_id = id;
		}

		/// <summary>
		/// Only Exception's own state is restored; Id stays at its empty initializer.
		/// </summary>
		protected TalbeVioException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }
	}
}
