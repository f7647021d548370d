// Stand-in for DevExpress (namespace DevExpress.XtraEditors.DXErrorProvider), written from this
// project's callers only. Not DevExpress code: just the members parts 001 and 002 call.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType
    {
        None,
        Information,
        Warning,
        Critical
    }

    /// <summary>
    /// Shows an error icon beside a control, with the error text as its tooltip, while the text
    /// is not empty. The icon follows the error type (Information, Warning, else the error icon).
    /// </summary>
    public class DXErrorProvider : Component
    {
        private readonly Dictionary<Control, string> _errors = new Dictionary<Control, string>();
        private readonly Dictionary<Control, ErrorType> _types = new Dictionary<Control, ErrorType>();
        private readonly Dictionary<ErrorType, ErrorProvider> _providers = new Dictionary<ErrorType, ErrorProvider>();

        public string GetError(Control control)
        {
            string text;
            return _errors.TryGetValue(control, out text) ? text : string.Empty;
        }

        public void SetError(Control control, string errorText)
        {
            _errors[control] = errorText ?? string.Empty;
            Show(control);
        }

        public ErrorType GetErrorType(Control control)
        {
            ErrorType type;
            return _types.TryGetValue(control, out type) ? type : ErrorType.None;
        }

        public void SetErrorType(Control control, ErrorType errorType)
        {
            _types[control] = errorType;
            Show(control);
        }

        private void Show(Control control)
        {
            ErrorType type = GetErrorType(control);
            if (type != ErrorType.Information && type != ErrorType.Warning)
                type = ErrorType.Critical;
            foreach (KeyValuePair<ErrorType, ErrorProvider> pair in _providers)
            {
                if (pair.Key != type)
                    pair.Value.SetError(control, string.Empty);
            }
            ErrorProvider provider;
            if (!_providers.TryGetValue(type, out provider))
            {
                provider = new ErrorProvider();
                provider.Icon = IconOf(type);
                provider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                _providers[type] = provider;
            }
            provider.SetError(control, GetError(control));
        }

        private static Icon IconOf(ErrorType type)
        {
            if (type == ErrorType.Information)
                return SystemIcons.Information;
            if (type == ErrorType.Warning)
                return SystemIcons.Warning;
            return SystemIcons.Error;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ErrorProvider provider in _providers.Values)
                    provider.Dispose();
                _providers.Clear();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Held by the callers but never used; no validation rules are implemented.</summary>
    public class DXValidationProvider : Component
    {
    }
}
