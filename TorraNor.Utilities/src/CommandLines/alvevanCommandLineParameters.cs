using System.Collections.Generic;

namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// The parameters in command line order; a name may occur more than once.
    /// </summary>
    public class alvevanCommandLineParameters : List<alvevanCommandLineParameter>
    {
    }

    /// <summary>
    /// One switch: "-name:value", "/name" (empty value) or "-~N:value" for the N-th positional value.
    /// </summary>
    public class alvevanCommandLineParameter
    {
        private string _value;

        public alvevanCommandLineParameter(string token)
        {
            // The leading '-' or '/' is dropped; the first ':' splits name from value, as the
            // value may hold colons itself.
            string body = token.Substring(1);
            int colon = body.IndexOf(':');
            Name = colon < 0 ? body : body.Substring(0, colon);
            _value = colon < 0 ? string.Empty : body.Substring(colon + 1);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The value without its surrounding quotes.
        /// </summary>
        public string Value
        {
            get { return _value.Trim('"'); }
        }

        /// <summary>
        /// Adds a following argument to the value, joined by the space it was split on.
        /// </summary>
        public void Append(string text)
        {
            _value = _value.Length == 0 ? text : _value + " " + text;
        }
    }
}
