using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
	internal class alvevanCheckedGroupControlDesigner : ControlDesigner
	{
		private DesignerActionListCollection _actionLists;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize (component);
			// The cast throws for any component that is not an alvevanCheckedGroupControl.
			alvevanCheckedGroupControl ctrl = (alvevanCheckedGroupControl)component;	
		
			// Makes the inner Panel a design surface for child controls.
			EnableDesignMode(ctrl.Panel, "Panel");
		}

		public override DesignerActionListCollection ActionLists
		{
			get 
			{
				if(null == _actionLists)
				{
					//	Create the list if it does not exist	
					_actionLists = new DesignerActionListCollection();

					// Add a DesignerActionList to the collection. 
					_actionLists.Add(new alvevanCheckedGroupControlList(Component));
				}
				
				return _actionLists;
			}
		}
	}
}
