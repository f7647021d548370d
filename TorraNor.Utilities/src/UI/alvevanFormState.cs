/*
 * Saves a form's position, size and window state to the current user's registry when the form
 * closes, and puts them back when it next loads. The constructor only hooks the two form events,
 * so it must run before the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TorraNor.Utilities.UI
{
    /// <summary>
    /// Keeps a form's bounds and window state under HKCU\registryKey: they are restored when the
    /// form loads and saved when it closes.
    /// </summary>
    public class alvevanFormState
    {
        private readonly Form _form;
        private readonly string _registryKey;

        public alvevanFormState(Form form, string registryKey)
        {
            _form = form;
            _registryKey = registryKey;
            _form.Load += new EventHandler(form_Load);
            _form.FormClosing += new FormClosingEventHandler(form_FormClosing);
        }

        private void form_Load(object sender, EventArgs e)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_registryKey))
            {
                // Nothing is restored when the key or its Left value is missing, as on the first
                // run, so the form keeps its designed placement.
                if (key == null || key.GetValue("Left") == null)
                    return;

                // A manual start position keeps the restored bounds from being replaced by the
                // form's start-position placement.
                _form.StartPosition = FormStartPosition.Manual;
                _form.Bounds = new Rectangle(Convert.ToInt32(key.GetValue("Left")), Convert.ToInt32(key.GetValue("Top")),
                    Convert.ToInt32(key.GetValue("Width")), Convert.ToInt32(key.GetValue("Height")));
                // WindowState is stored as the enum's name; a missing value reads as Normal.
                _form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), key.GetValue("WindowState", "Normal").ToString());
            }
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A maximized or minimized form keeps the bounds it had in the normal state.
            Rectangle bounds = _form.WindowState == FormWindowState.Normal ? _form.Bounds : _form.RestoreBounds;
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_registryKey))
            {
                key.SetValue("Left", bounds.Left);
                key.SetValue("Top", bounds.Top);
                key.SetValue("Width", bounds.Width);
                key.SetValue("Height", bounds.Height);
                // A minimized form is saved as Normal, so it never reopens minimized.
                key.SetValue("WindowState", (_form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : _form.WindowState).ToString());
            }
        }
    }
}
