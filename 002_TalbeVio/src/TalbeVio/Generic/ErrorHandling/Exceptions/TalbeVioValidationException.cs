/*
 * Validation exception that passes an id, message and inner exception to
 * TalbeVioInvalidDataException. Constructors without an id use an empty string, and those without
 * an inner exception pass null. All but the parameterless and serialization constructors end at
 * the three-argument one.
 */
using System;
using System.Runtime.Serialization;

namespace TalbeVio.Generic.ErrorHandling.Exceptions
{
    internal class TalbeVioValidationException : TalbeVioInvalidDataException
    {
        public TalbeVioValidationException()
        {
        }

        public TalbeVioValidationException(string message)
            : this(string.Empty, message)
        {
        }

        public TalbeVioValidationException(string id, string message)
            : this(id, message, null)
        {
           
        }

        public TalbeVioValidationException(string message, Exception inner)
            : this(string.Empty, message, inner)
        {
        }

        public TalbeVioValidationException(string id, string message, Exception inner)
            : base(id, message, inner)
        {


        }

        protected TalbeVioValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
