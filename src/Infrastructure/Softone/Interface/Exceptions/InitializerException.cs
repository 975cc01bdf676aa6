/*
 * Exception type for failures during initialization. It follows the standard pattern: an empty
 * constructor, a message constructor, a message-and-inner constructor, and the protected
 * constructor that binary serialization uses.
 */
using System;
using System.Runtime.Serialization;

namespace Infrastructure.Softone.Interface.Exceptions
{
    [Serializable]
    public class InitializerException : Exception
    {
        public InitializerException()
        {
        }

        public InitializerException(string message) : base(message)
        {
        }

        public InitializerException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Base Exception fields are restored, and
        /// this type adds no fields of its own.
        /// </summary>
        protected InitializerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
