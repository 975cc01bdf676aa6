/*
 * Exception type for Softone library errors. It has the standard constructors, including the
 * protected one used for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Infrastructure.Softone.Interface.Exceptions
{
    [Serializable]
    public class SoftoneLibException : Exception
    {
        public SoftoneLibException()
        {
        }

        public SoftoneLibException(string message) : base(message)
        {
        }

        public SoftoneLibException(string message, Exception inner) : base(message, inner)
        {
        }

        protected SoftoneLibException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
