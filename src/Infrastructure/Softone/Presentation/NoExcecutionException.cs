/*
 * Exception thrown when Softone refuses to open an object or run a command. It carries that object
 * or command name. S1EmbeddedControl raises it from S1Exception, and ExecuteCommand raises it when
 * the NoExecution permission flag is set. SoftonePresentation converts it into
 * AccessDeniedException.
 */
using System;

namespace Infrastructure.Softone.Presentation
{
    [Serializable]
        public class NoExcecutionException : Exception
        {
            public NoExcecutionException(string message, string S1ObjectName)
                : base(message)
            {
                this.S1ObjectName = S1ObjectName;
            }

            public NoExcecutionException(string message, string S1ObjectName, Exception inner)
                : base(message, inner)
            {
                this.S1ObjectName = S1ObjectName;
            }

            public string S1ObjectName { get; }
        }
}
