/*
 * Exception types for failures in creating Softone forms and running commands. SoftonePresentation
 * wraps general failures in PresentationException. When a form or command is refused, it throws
 * AccessDeniedException, which is still a PresentationException, so a catch for the base type also
 * catches refusals.
 */
using System;
using System.Runtime.Serialization;

namespace Infrastructure.Softone.Interface.Exceptions
{
    [Serializable]
    public class PresentationException : Exception
    {
        public PresentationException()
        {
        }

        public PresentationException(string message) : base(message)
        {
        }

        public PresentationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected PresentationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class AccessDeniedException : PresentationException
    {
        /// <summary>
        /// Keeps the refused object or command name so callers can report which one was denied.
        /// </summary>
        public AccessDeniedException(string message, string S1ObjectName, Exception inner) : base(message, inner)
        {
            this.S1ObjectName = S1ObjectName;
        }

        public string S1ObjectName { get; }
    }
}
