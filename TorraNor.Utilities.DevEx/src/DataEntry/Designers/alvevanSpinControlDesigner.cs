/*
 * Supplies the smart-tag panel of a control at design time, creating its action list on first
 * request and returning the same list afterwards.
 */
using System.ComponentModel;
using System.ComponentModel.Design;



namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    class alvevanSpinControlDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (null == _actionLists)
                {
                    _actionLists = new DesignerActionListCollection();
                    // The list wraps the designed component, and its accessors cast that component
                    // to alvevanSpinControl.
                    _actionLists.Add(new alvevanSpinControlList(Component));
                }

                return _actionLists;
            }
        }

    }  // end of class
}
