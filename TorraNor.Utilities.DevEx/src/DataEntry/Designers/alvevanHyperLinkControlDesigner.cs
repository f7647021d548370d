/*
 * Builds the design-time smart-tag panel for alvevanHyperLinkControl. The designer creates one
 * action list the first time the panel asks for it and keeps it. The list's getters read the live
 * control, and its setters write through the component's PropertyDescriptor instead of assigning
 * the control property directly. Writing through the descriptor raises the component-change
 * notifications that the designer host uses for undo and for serializing the value into the form's
 * designer code. Items are grouped under the headers whose category string they share.
 */
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Design.Behavior;

    //making the designer internal - which Microsoft does, might avoid random problems at design-time.
    internal class alvevanHyperLinkControlDesigner : ControlDesigner
    {

        /// <summary>
        /// Stays null until ActionLists is first read, then holds the single collection handed back
        /// on every later read.
        /// </summary>
        DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built only once, so each opening of the smart tag reuses the
                // same list instance bound to the same component.
                if (null == _actionLists)
                {
                    _actionLists =
                        new DesignerActionListCollection();
                    // Component is the control being designed; the list casts it back to
                    // alvevanHyperLinkControl in UserControl.
                    _actionLists.Add(new
                        AlvevanHyperLinkControlList(Component));
                }
                return _actionLists;
            }
        }
    }

    /// <summary>
    /// Smart tag items for alvevanHyperLinkControl. Each property reads the control directly and writes
    /// through its PropertyDescriptor.
    /// </summary>
    internal class AlvevanHyperLinkControlList : DesignerActionList
    {
        #region CONSTANTS

        /// <summary>
        /// The hyperlink control name within the AlvevanHyperLinkControl
        /// </summary>
        const string EMBEDDED_CONTROL_NAME = "editControl";

        #endregion


        public AlvevanHyperLinkControlList(IComponent component)
            : base(component)
        { }


        public override DesignerActionItemCollection
            GetSortedActionItems()
        {
            // The first argument of each property or method item is a member name on this list,
            // found by reflection. The strings must match those names exactly, or the item cannot
            // bind. The third argument picks the header the item appears under.
            return new DesignerActionItemCollection()
            {
                //General Methods
                new DesignerActionHeaderItem("General"),
                new DesignerActionPropertyItem("Text", "Link", "General", "Set the web link."),
                new DesignerActionPropertyItem("ReadOnly", "Read Only", "General","Set the control read-only."),

                //Label Properties
                new DesignerActionHeaderItem("Labels"),
                new DesignerActionTextItem("Prefix supports html markup", "Labels"),
                new DesignerActionPropertyItem("Prefix", "Prefix", "Labels", "Label to display before the date."),
                new DesignerActionPropertyItem("Suffix", "Suffix", "Labels", "Label to display after the date."),
                new DesignerActionPropertyItem("PrefixWidth", "Prefix Width", "Labels", "Overide the calculated width to the entered value."),
                new DesignerActionPropertyItem("PrefixColon", "Prefix Colon", "Labels", "Display a colon automatically after the Prefix."),
                new DesignerActionPropertyItem("SuffixParentheses", "Suffix Parentheses", "Labels", "Display parentheses automatically around the Suffix."),

                //Actions
                new DesignerActionHeaderItem("Actions"),
                new DesignerActionTextItem("Not currently implemented","Actions"),
                new DesignerActionMethodItem(this, "AlignControlsInGroup", "Align Other Controls In Group", "Actions"),      

            };
        }

        /// <summary>
        /// Each property pair follows the same pattern: read straight from the control, write
        /// through SetProperty so the change is recorded by the designer.
        /// </summary>
        public string Text
        {
            get { return UserControl.Text; }
            set { SetProperty("Text", value); }
        }

        public string Prefix
        {
            get { return UserControl.Prefix; }
            set { SetProperty("Prefix", value); }
        }

        public string Suffix
        {
            get { return UserControl.Suffix; }
            set { SetProperty("Suffix", value); }
        }

        public bool ReadOnly
        {
            get { return UserControl.ReadOnly; }
            set { SetProperty("ReadOnly", value); }
        }

        public bool SuffixParentheses
        {
            get { return UserControl.SuffixParentheses; }
            set { SetProperty("SuffixParentheses", value); }
        }

        public bool PrefixColon
        {
            get { return UserControl.PrefixColon; }
            set { SetProperty("PrefixColon", value); }
        }

        public int PrefixWidth
        {
            get { return UserControl.PrefixWidth; }
            set { SetProperty("PrefixWidth", value); }
        }

        private void AlignControlsInGroup()
        {
        }

        /// <summary>
        /// An explicit cast, so a component of any other type throws InvalidCastException on first
        /// access.
        /// </summary>
        protected virtual alvevanHyperLinkControl UserControl
        {
            get { return (alvevanHyperLinkControl)Component; }
        }

        /// <summary>
        /// The property is looked up by name on the control. An unknown name makes the collection
        /// indexer return null, and the following SetValue call then throws.
        /// </summary>
        private void SetProperty(string propertyName, object value)
        {
            PropertyDescriptor propDesc = TypeDescriptor.GetProperties(UserControl)[propertyName];
            propDesc.SetValue(UserControl, value);
        }

        private void SetEmbeddedProperty(string propertyName, object value)
        {
            // Resolves propertyName among the sub-properties of the embedded editor's Properties
            // object; the editor is found in Controls by the name EMBEDDED_CONTROL_NAME.
            PropertyDescriptor propDesc = TypeDescriptor.GetProperties(
                UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName];
            propDesc.SetValue(
                ((DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
        }

        private void SetEmbeddedProperty(string propertyName1, string propertyName2, object value)
        {
            // Same lookup, one level deeper: propertyName2 is a sub-property of propertyName1.
            PropertyDescriptor propDesc = TypeDescriptor.GetProperties(
                UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName1].GetChildProperties()[propertyName2];
            propDesc.SetValue(
                ((DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
        }
    }
}
