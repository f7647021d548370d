using System;
using System.Runtime.Serialization;

namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// Base class of the command line parse errors.
    /// </summary>
    [Serializable]
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message) { }
        public ParseException(string message, Exception innerException) : base(message, innerException) { }
        protected ParseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
