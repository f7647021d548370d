using System;
using System.Runtime.Serialization;

namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// Überspringt einen Aufruf einer Methode, falls die Exception auftreten sollte
    /// </summary>
    [Serializable]
    public class LogicException : Exception
    {
        /// <summary>
        /// Per its summary, throwing this makes the caller skip the current method call rather than
        /// treating it as a failure.
        /// </summary>
        public LogicException() { }
        public LogicException(string message) : base(message) {}
        public LogicException(string message, Exception innerException) : base(message, innerException) { }  
        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt from serialized data.
        /// </summary>
        protected LogicException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }    
    }

}
