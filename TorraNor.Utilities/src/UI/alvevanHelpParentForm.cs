using System;
using System.Windows.Forms;

namespace TorraNor.Utilities.UI
{
    /// <summary>
    /// Provides non-data bound help forms with a place to hang on to memory
    /// </summary>
    public class alvevanHelpParentForm : Form
    {
        /// <summary>
        /// The constructor is private, so Instance is the only way to get the form.
        /// </summary>
        private alvevanHelpParentForm() 
        {
        }

        /// <summary>
        /// make the instance and trap for threading issues
        /// </summary>
        public static alvevanHelpParentForm Instance
        {
            get
            {
                if (_form == null)
                {
                    lock (_syncRoot)
                    {
                        // This second check inside the lock makes sure that two threads passing
                        // the first check together build only one form.
                        if (_form == null)
                        {
                            _form = new alvevanHelpParentForm();
                            _form.CreateControl();
                        }
                    }
                }

                return _form;
            }
        }

        private static volatile alvevanHelpParentForm _form = null;
        private static object _syncRoot = new Object();
    }
}
