/*
 * Backs the smart-tag panel of the spin control. GetSortedActionItems describes the header, text
 * and property rows, and the designer reads and writes the matching properties of this list. Each
 * getter reads straight from the component. Each setter goes through SetProperty, so the change
 * passes through the component's property descriptor, the same path the property grid uses, rather
 * than being assigned directly.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    /// <summary>
    /// Smart-tag actions for alvevanSpinControl. Each item reaches a property of this list by name
    /// through reflection.
    /// </summary>
    class alvevanSpinControlList : DesignerActionList
    {
        /// <summary>
        /// Child control name used by both SetEmbeddedProperty overloads to find the embedded
        /// editor in the component's Controls collection.
        /// </summary>
        private const string EMBEDDED_CONTROL_NAME = "editControl";

        public alvevanSpinControlList(IComponent component)
            : base(component)
        { }


        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The first argument of each property item must match a public property of this list.
            // The category string groups an item under the header of the same name. Listed order
            // is display order.
            return new DesignerActionItemCollection
            {
                      new DesignerActionHeaderItem("General"),
                      new DesignerActionPropertyItem("Value", "Value", "General", "Set the default value."),
                      new DesignerActionPropertyItem("ReadOnly", "Read Only", "General", "Set the control read-only."),

                      new DesignerActionHeaderItem("Labels"),
                      new DesignerActionTextItem("Prefix supports html markup","Labels"),
                      new DesignerActionPropertyItem("Prefix", "Prefix", "Labels", "Label to display before the date."),
                      new DesignerActionPropertyItem("Suffix", "Suffix", "Labels", "Label to display after the date."),
                      new DesignerActionPropertyItem("PrefixWidth", "Prefix Width", "Labels", "Overide the calculated width to the entered value."),
                      new DesignerActionPropertyItem("PrefixColon", "Prefix Colon", "Labels", "Display a colon automatically after the Prefix."),
                      new DesignerActionPropertyItem("SuffixParentheses", "Suffix Parentheses", "Labels", "Display parentheses automatically around the Suffix."),

                      new DesignerActionHeaderItem("Actions"),
                      new DesignerActionTextItem("Not currently implemented", "Actions"),
                      new DesignerActionMethodItem(this, "AlignControlsInGroup", "Align Other Controls In Group", "Actions")
                  };
        }

        public decimal Value
        {
            get
            {
                return UserControl.Value;
            }
            set
            {
                SetProperty("Value", value);
            }
        }

        /// <summary>
        /// The list's name differs from the component's, so SetProperty must be given the
        /// component's name, AllowIntegersOnly, not this list's name.
        /// </summary>
        public bool AllowIntegers
        {
            get
            {
                return UserControl.AllowIntegersOnly;
            }
            set
            {
                SetProperty("AllowIntegersOnly", value);
            }
        }

        public string Prefix
        {
            get
            {
                return UserControl.Prefix;
            }
            set
            {
                SetProperty("Prefix", value);
            }
        }

        public string Suffix
        {
            get
            {
                return UserControl.Suffix;
            }
            set
            {
                SetProperty("Suffix", value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return UserControl.ReadOnly;
            }
            set
            {
                SetProperty("ReadOnly", value);
            }
        }

        public bool SuffixParentheses
        {
            get
            {
                return UserControl.SuffixParentheses;
            }
            set
            {
                SetProperty("SuffixParentheses", value);
            }
        }

        public bool PrefixColon
        {
            get
            {
                return UserControl.PrefixColon;
            }
            set
            {
                SetProperty("PrefixColon", value);
            }
        }

        public int PrefixWidth
        {
            get
            {
                return UserControl.PrefixWidth;
            }
            set
            {
                SetProperty("PrefixWidth", value);
            }
        }

        /// <summary>
        /// Bound by name from the Actions method item above, so renaming it breaks that item.
        /// </summary>
        private void AlignControlsInGroup()
        {
        }

        /// <summary>
        /// Throws InvalidCastException if the component is not an alvevanSpinControl.
        /// </summary>
        private alvevanSpinControl UserControl
        {
            get { return (alvevanSpinControl)Component; }
        }

        private void SetProperty(string propertyName, object value)
        {
            // The name must be a property of the component. For an unknown name the collection
            // indexer returns null, and the next line then throws NullReferenceException.
            var propDescriptor = TypeDescriptor.GetProperties(UserControl)[propertyName];
            propDescriptor.SetValue(UserControl, value);
        }

        private void SetEmbeddedProperty(string propertyName, object value)
        {
            // Walks from the embedded child's descriptor to its Properties object, then to the
            // named sub-property of Properties.
            var propDescriptor = TypeDescriptor.GetProperties(UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName];
            propDescriptor.SetValue(((DevExpress.XtraEditors.DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
        }

        private void SetEmbeddedProperty(string propertyName1, string propertyName2, object value)
        {
            // Same walk one level deeper: propertyName2 is looked up among the child properties of
            // propertyName1.
            var propDescriptor = TypeDescriptor.GetProperties(UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName1].GetChildProperties()[propertyName2];
            propDescriptor.SetValue(((DevExpress.XtraEditors.DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
        }
    }
}
