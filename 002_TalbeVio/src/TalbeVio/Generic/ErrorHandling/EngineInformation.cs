using System;
using System.Linq;

namespace TalbeVio.Generic.ErrorHandling
{
	/// <summary>
	/// Contains informational data from the engine.  Used extensively by the UI to
	/// inform the user about issues with the simulation.
	/// </summary>
	internal class EngineInformation
	{
		/// <summary>
		/// Values are fixed at construction; the type exposes no setters.
		/// </summary>
		public EngineInformation(string code, string message, InformationType typeOfInformation)
		{
			_code = code;
			_message = message;
			_type = typeOfInformation;
		}

		#region Private Members

		private InformationType _type;
		private string _code = string.Empty;
		private string _message = string.Empty;

		#endregion

		/// <summary>
		/// The unique identifier for the information.
		/// </summary>
		public string Code
		{
			get { return _code; }
		}

		/// <summary>
		/// The error messages as recieved by the engine.
		/// </summary>
		public string Message
		{
			get { return _message; }
		}

		public InformationType GetMessageType
		{
			get { return _type; }
		}

		public override string ToString()
		{
			// The code part is left out when Code is empty, for example "emDataError (C1) :: text"
			// against "emDataError :: text". A null Code throws here.
			string code = String.Empty;

			if (Code.Length > 0)
				code = " (" + Code + ")";

			return GetMessageType.ToString() + code + " :: " + Message;
		}

		/// <summary>
		/// Diffent types of information can happen from within the engine.  This lists the different
		/// types the engine is capable of throwing.
		/// </summary>
		public enum InformationType
		{
			/// <summary>
			/// Informational messages, such as values used for computations.
			/// </summary>
			emInformation,

			/// <summary>
			/// Error messages that have to do with incorrect or missing values.
			/// </summary>
			emDataError,

			/// <summary>
			/// Error messages that have to do with numerical values.
			/// </summary>
			emComputationalError,

			/// <summary>
			/// The message type is unknown.
			/// </summary>
			emErrorUnknown = 99
		}
	}
}
