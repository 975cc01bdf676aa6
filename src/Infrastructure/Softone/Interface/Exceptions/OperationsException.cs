/*
 * Exception type that SoftoneOperations throws to wrap failed web-service calls and
 * connection-info reads. It has the standard constructors, including the protected one used for
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Infrastructure.Softone.Interface.Exceptions
{
    [Serializable]
    public class OperationsException : Exception
    {
        public OperationsException()
        {
        }

        public OperationsException(string message) : base(message)
        {
        }

        public OperationsException(string message, Exception inner) : base(message, inner)
        {
        }

        protected OperationsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
