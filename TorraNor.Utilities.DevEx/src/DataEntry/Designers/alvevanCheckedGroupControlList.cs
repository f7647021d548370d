/*
 * Supplies the smart-tag panel for an alvevanCheckedGroupControl, exposing one Heading property
 * whose edits go through the component's property descriptor rather than straight onto the
 * control.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
	internal class alvevanCheckedGroupControlList : DesignerActionList
	{
		public alvevanCheckedGroupControlList(IComponent component) : base(component)
		{
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection 
			{												                  	
				new DesignerActionPropertyItem("Heading",
				"Heading", "",
				"The label to display before the contained control."),
							
			};
			return items;
		}

		public string Heading 
		{ 
			get { return UserControl.Heading; } 
			set { SetProperty("Heading", value);} 
		}

		private void AlignControlsInGroup()
		{
			
		}

		protected virtual alvevanCheckedGroupControl UserControl
		{
			get { return ( alvevanCheckedGroupControl ) Component; }
		}

		private void SetProperty(string propertyName, object value)
		{
			// The property is looked up by name, so an unknown name makes the indexer return null
			// and SetValue then throws.
			PropertyDescriptor prop = TypeDescriptor.GetProperties(UserControl)[propertyName];
			prop.SetValue(UserControl, value);
		}
	}
}
