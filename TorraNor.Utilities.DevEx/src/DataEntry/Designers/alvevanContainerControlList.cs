/*
 * Builds the smart-tag panel for an alvevanContainerControl. GetSortedActionItems lists the prefix
 * and suffix label settings under a Labels header and a method item under an Actions header. Each
 * item names a public property or method of this class, which the designer resolves by that name.
 * Getters read the live control through UserControl, and setters route through SetProperty so the
 * edit goes through the component's property descriptor.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    internal class alvevanContainerControlList : DesignerActionList
    {
        public alvevanContainerControlList(IComponent component) : base(component)
        {
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Items show in this order, and each item's category string must equal a header's text
            // for it to be grouped under that header; the text items are read-only notes shown in
            // the panel.
            DesignerActionItemCollection items = new DesignerActionItemCollection
                                                     {
                                                         new DesignerActionHeaderItem("Labels"),
														 new DesignerActionTextItem("Prefix supports html markup","Labels"),
                                                         new DesignerActionPropertyItem("Prefix", "Prefix", "Labels",
                                                                                        "The label to display before the contained control."),
                                                         new DesignerActionPropertyItem("Suffix", "Suffix", "Labels",
                                                                                        "The label to display after the contained control."),
                                                         new DesignerActionPropertyItem("PrefixWidth", "Prefix Width", "Labels",
                                                                            "Set the Prefix to a fixed width. Default is 60."),
                                                         new DesignerActionPropertyItem("SuffixWidth", "Suffix Width", "Labels",
                                                                            "Set the Suffix to a fixed width. Default is 0."),
                                                         new DesignerActionPropertyItem("PrefixColon", "Prefix Colon", "Labels",
                                                                                         "Display a colon automatically after the Prefix."),
                                                         new DesignerActionPropertyItem("SuffixParentheses", "Suffix Parentheses", "Labels",
                                                                                        "Display parentheses automatically around the Suffix."),
                                                         new DesignerActionHeaderItem("Actions"),
														 new DesignerActionTextItem("Not currently implemented","Actions"),
                  										 new DesignerActionMethodItem(this,
                  													"AlignControlsInGroup",
                  													"Align Other Controls In Group", "Actions")
                                                     };
            return items;
        }

        /// <summary>
        /// The panel binds to these wrappers by the member names given in the items, and each
        /// setter passes the control property's name as a string, so both names must stay in step
        /// with the control.
        /// </summary>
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

        public int SuffixWidth
        {
            get { return UserControl.SuffixWidth; }
            set { SetProperty("SuffixWidth", value); }
        }

        private void AlignControlsInGroup()
        {

        }

        /// <summary>
        /// Casts the component given to the constructor; with a component of any other type, every
        /// property access throws InvalidCastException.
        /// </summary>
        protected virtual alvevanContainerControl UserControl
        {
            get { return (alvevanContainerControl)Component; }
        }

        private void SetProperty(string propertyName, object value)
        {
            // Looking the property up through TypeDescriptor instead of assigning it on the
            // control lets the designer host record the change for undo and code serialization; a
            // name with no matching property leaves prop null and SetValue throws.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(UserControl)[propertyName];
            prop.SetValue(UserControl, value);
        }
    }
}
