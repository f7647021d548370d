using System;

namespace TorraNor.Utilities.DataEntry
{
    /// <summary>
    /// Arguments of the data-entry controls' change events: UserClick is true when the user made
    /// the change and false when code did.
    /// </summary>
    public class alvevanTextChangedEventArgs : EventArgs
    {
        private readonly bool _userClick;

        public alvevanTextChangedEventArgs(bool userClick)
        {
            _userClick = userClick;
        }

        public bool UserClick
        {
            get { return _userClick; }
        }
    }
}
