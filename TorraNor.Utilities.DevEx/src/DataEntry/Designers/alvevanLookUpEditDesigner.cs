/*
 * Design-time support for the lookup edit control: its smart-tag panel offers one action list
 * bound to the designed component.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    internal class alvevanLookUpEditDesigner : ControlDesigner
    {
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on the first request and reused afterwards.
                if (null == _actionLists)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new alvevanLookUpEditList(Component));
                }

                return _actionLists;
            }
        }
    }
}
