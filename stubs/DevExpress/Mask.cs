// Stand-in for DevExpress (namespace DevExpress.XtraEditors.Mask), written from this project's
// callers only. Not DevExpress code: just the members parts 001 and 002 call.
using System;
using System.Globalization;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        Numeric,
        RegEx
    }

    /// <summary>
    /// The input mask of an editor. A Numeric mask takes a .NET numeric format ("N0", "N", "N2")
    /// and lets only a number with at most that many decimals be typed. RegEx is only compared
    /// by the callers and is not enforced.
    /// </summary>
    public class MaskProperties
    {
        private MaskType _maskType;
        private string _editMask = string.Empty;

        public event EventHandler Changed;

        public MaskType MaskType
        {
            get { return _maskType; }
            set { _maskType = value; OnChanged(); }
        }

        public string EditMask
        {
            get { return _editMask; }
            set { _editMask = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>Whether the text may stand in the editor while the user types.</summary>
        public bool IsValidInput(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            if (_maskType == MaskType.Numeric)
                return IsNumericInput(text);
            return true;
        }

        private bool IsNumericInput(string text)
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string s = text.Replace(nfi.NumberGroupSeparator, string.Empty);
            if (s.StartsWith(nfi.NegativeSign))
                s = s.Substring(nfi.NegativeSign.Length);
            int decimals = AllowedDecimals(nfi);
            int sep = s.IndexOf(nfi.NumberDecimalSeparator, StringComparison.Ordinal);
            string whole = sep < 0 ? s : s.Substring(0, sep);
            string fraction = sep < 0 ? string.Empty : s.Substring(sep + nfi.NumberDecimalSeparator.Length);
            if (sep >= 0 && decimals == 0)
                return false;
            if (fraction.Length > decimals)
                return false;
            return IsDigits(whole) && IsDigits(fraction);
        }

        /// <summary>Decimals the format allows: "N0"/"D" none, "N" the culture's, "N2" two.</summary>
        private int AllowedDecimals(NumberFormatInfo nfi)
        {
            string mask = _editMask.Trim();
            if (mask.Length == 0)
                return int.MaxValue;
            char kind = char.ToUpperInvariant(mask[0]);
            int precision;
            bool hasPrecision = int.TryParse(mask.Substring(1), out precision);
            if (kind == 'D')
                return 0;
            if ("NFCP".IndexOf(kind) >= 0)
                return hasPrecision ? precision : nfi.NumberDecimalDigits;
            // Custom formats such as "#,##0.00": count the places after the point.
            int point = mask.IndexOf('.');
            return point < 0 ? 0 : mask.Length - point - 1;
        }

        private static bool IsDigits(string s)
        {
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
