// Stand-in for DevExpress (namespace DevExpress.XtraEditors.Controls), written from this
// project's callers only. Not DevExpress code: just the members parts 001 and 002 call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default = 0,
        NoBorder = 1,
        UltraFlat = 4,
        Style3D = 8
    }

    public enum ButtonPredefines
    {
        Combo,
        Ellipsis,
        SpinUp
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public enum SearchMode
    {
        AutoFilter
    }

    /// <summary>A button shown at the right of a ButtonEdit. The parameterless form is a spin (up/down) button.</summary>
    public class EditorButton
    {
        public EditorButton()
        {
            IsSpin = true;
            Kind = ButtonPredefines.SpinUp;
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }

        /// <summary>True for the up/down pair of a spin editor.</summary>
        public bool IsSpin { get; private set; }
    }

    /// <summary>The buttons of a ButtonEdit; each AddRange appends.</summary>
    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> _buttons = new List<EditorButton>();

        public event EventHandler Changed;

        public int Count
        {
            get { return _buttons.Count; }
        }

        public void AddRange(EditorButton[] buttons)
        {
            _buttons.AddRange(buttons);
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public IEnumerator<EditorButton> GetEnumerator()
        {
            return _buttons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The items of a ComboBoxEdit.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        public event EventHandler Changed;

        public object this[int index]
        {
            get { return List[index]; }
        }

        public int Add(object item)
        {
            return List.Add(item);
        }

        public void AddRange(object[] items)
        {
            foreach (object item in items)
                List.Add(item);
        }

        public int IndexOf(object item)
        {
            return List.IndexOf(item);
        }

        protected override void OnClearComplete()
        {
            OnChanged();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>A column of a look-up edit's drop-down list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }
    }

    public class LookUpColumnInfoCollection : CollectionBase
    {
        public int Add(LookUpColumnInfo column)
        {
            return List.Add(column);
        }
    }

    /// <summary>
    /// This stub's event arguments carry nothing. In DevExpress, ButtonPressedEventArgs has a
    /// Button property that names the EditorButton that was pressed, so a ButtonClick handler here
    /// cannot tell which button raised the event.
    /// </summary>
    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
