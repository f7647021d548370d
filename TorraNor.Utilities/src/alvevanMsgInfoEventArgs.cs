/*
 * Passes a label and a message to event handlers, together with a string dictionary of extra
 * attributes. The label and message are fixed at construction, while attributes can be added
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace TorraNor.Utilities
{
    /// <summary>
    /// Klasse zum Übergeben von informierenden Events
    /// </summary>
    public class alvevanMsgInfoEventArgs : EventArgs
    {
        #region Variablen 

        private readonly string _label;
        private readonly string _message;
        private readonly Dictionary<String, String> _attributes = new Dictionary<string, string>();
        #endregion

        #region Konstruktor
        public alvevanMsgInfoEventArgs(string label, string message)
        {
            _label = label;
            _message = message;
        }
        #endregion

        #region Eigenschaften
        public string Label
        {
            get { 
                return _label;
            }
        }

        public string Message
        {
            get {
                return _message;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so callers can change it directly without going through
        /// AddAttribute's duplicate check.
        /// </summary>
        public Dictionary<String, String> Attributes
        {
            get { return _attributes; }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// The first value for a name wins. After AddAttribute("k", "a"), a later AddAttribute("k",
        /// "b") keeps "a" instead of throwing as Dictionary.Add would.
        /// </summary>
        public void AddAttribute(string name, string value)
        {
            if (!_attributes.ContainsKey(name))
                _attributes.Add(name, value); 
        }
        #endregion
    }
}
