/*
 * Designer for alvevanContainerControl that turns its inner Panel into a design surface, so
 * controls can be dropped into it, and lazily builds the one smart-tag action list for the
 * control.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    internal class alvevanContainerControlDesigner : ControlDesigner
    {
        private DesignerActionListCollection _actionLists;

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            // The cast throws if the designer is attached to anything other than an
            // alvevanContainerControl.
            var ctrl = (alvevanContainerControl)component;

            EnableDesignMode(ctrl.Panel, "Panel");
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once on first access and reused, so later reads return the same collection
                // and the same list instance.
                if (null == _actionLists)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new alvevanContainerControlList(Component));
                }

                return _actionLists;
            }
        }
    }
}
