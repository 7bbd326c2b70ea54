/*
 * Exception for numerical failures in the engine; it adds no state of its own and passes every
 * constructor straight to TalbeVioException.
 */
using System;
using System.Runtime.Serialization;

namespace TalbeVio.Generic.ErrorHandling.Exceptions
{
	[Serializable()]
	internal class TalbeVioComputationalException : TalbeVioException
	{
		public TalbeVioComputationalException() : base() { }

		public TalbeVioComputationalException(string message) : base(message) { }

		public TalbeVioComputationalException(string message, System.Exception inner)
			: base(message, inner) { }

		/// <summary>
		/// Only this overload forwards a caller-supplied id to the base Id; the shorter ones leave
		/// it empty.
		/// </summary>
		public TalbeVioComputationalException(string id, string message, System.Exception inner)
			: base(id, message, inner) { }

		/// <summary>
		/// Deserialization constructor; the base does not read Id from info.
		/// </summary>
		protected TalbeVioComputationalException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
