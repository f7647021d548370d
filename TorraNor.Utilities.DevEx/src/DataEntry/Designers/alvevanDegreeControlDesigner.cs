/*
 * Gives the degree control a smart-tag panel in the Windows Forms designer; the panel labels the
 * control as a latitude/longitude display. The designer creates one action list for its component
 * on the first read and keeps returning it. The list's item layout names members of the list
 * itself, whose properties read from the control and write back through TypeDescriptor. The panel
 * also lists sample inputs as plain text.
 */
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
  /// <summary>
  /// Supplies the smart-tag panel for alvevanDegreeControl. The action list is built once on first
  /// request and then reused.
  /// </summary>
  internal class alvevanDegreeControlDesigner : ControlDesigner
  {
    /// <summary>
    /// Stays null until ActionLists is first read; after that it holds the single list created for
    /// this designer.
    /// </summary>
    private DesignerActionListCollection _actionLists;

    // This property supplies the smart tag action lists for the control

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Built only once, so every later read hands back the same collection.
        if (null == _actionLists)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new alvevanDegreeControlList(this.Component));
        }
        return _actionLists;
      }
    }
  }

  /// <summary>
  /// A simple list of items that will appear in the Actions panel
  /// </summary>
  internal class alvevanDegreeControlList : DesignerActionList
  {
    private const string EMBEDDED_CONTROL_NAME = @"editControl";

    // The constructor associates the control 
    // with the smart tag list.

    public alvevanDegreeControlList(IComponent component)
      : base(component)
    {
    }

    /// <summary>
    /// generates the list of property and other items in the 
    /// smart tag panel
    /// </summary>
    /// <returns></returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Grouping follows the category strings. A header's name is its category, so items tagged
      // "General", "Labels" or "Input Examples" appear under the matching header in the order
      // added.
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      items.Add(new DesignerActionHeaderItem(@"General"));
      items.Add(new DesignerActionTextItem(@"Latitude/Longitude Display", @"General"));
      // "Text" is the member name the panel resolves on this list. It binds to the Text property
      // below, which forwards to the control's Text.
      items.Add(new DesignerActionPropertyItem(@"Text", @"Text", @"General", @"Set the default value."));
      items.Add(new DesignerActionPropertyItem(@"Format", @"Format", @"General", @"Set the display format."));
      items.Add(new DesignerActionPropertyItem(@"ReadOnly", @"Read Only", @"General", @"Set the control read-only."));

      items.Add(new DesignerActionHeaderItem(@"Labels"));
      items.Add(new DesignerActionTextItem(@"Prefix supports html markup", @"Labels"));
      items.Add(new DesignerActionPropertyItem(@"Prefix", @"Prefix", @"Labels", @"Label to display before the text."));
      items.Add(new DesignerActionPropertyItem(@"Suffix", @"Suffix", @"Labels", @"Label to display after the text."));
      items.Add(new DesignerActionPropertyItem(@"PrefixWidth", @"Prefix Width", @"Labels", @"Overide the calculated width to the entered value."));
      items.Add(new DesignerActionPropertyItem(@"PrefixColon", @"Prefix Colon", @"Labels", @"Display a colon automatically after the Prefix."));
      items.Add(new DesignerActionPropertyItem(@"SuffixParentheses", @"Suffix Parentheses", @"Labels", @"Display parentheses automatically around the Suffix."));

      items.Add(new DesignerActionHeaderItem(@"Input Examples"));
      // Text items have no bound member. These four lines appear as read-only notes under the
      // Input Examples header, and nothing here parses them.
      items.Add(new DesignerActionTextItem(@"-89E 45 30", @"Input Examples"));
      items.Add(new DesignerActionTextItem(@"89W 45 30", @"Input Examples"));
      items.Add(new DesignerActionTextItem(@"89W 45.5", @"Input Examples"));
      items.Add(new DesignerActionTextItem(@"-89 45.5", @"Input Examples"));

      return items;
    }

    /// <summary>
    /// The getter reads the control; the setter goes through SetProperty so the designer records
    /// the change. The other properties in this list work the same way.
    /// </summary>
    public string Text
    {
      get
      {
        return this.UserControl.Text;
      }
      set
      {
        SetProperty(@"Text", value);
      }
    }

    public string Format
    {
      get
      {
        return this.UserControl.Format;
      }
      set
      {
        SetProperty(@"Format", value);
      }
    }

    public string Prefix
    {
      get
      {
        return this.UserControl.Prefix;
      }
      set
      {
        SetProperty(@"Prefix", value);
      }
    }

    public string Suffix
    {
      get
      {
        return this.UserControl.Suffix;
      }
      set
      {
        SetProperty(@"Suffix", value);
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
        SetProperty(@"ReadOnly", value);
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
        SetProperty(@"SuffixParentheses", value);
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
        SetProperty(@"PrefixColon", value);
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
        SetProperty(@"PrefixWidth", value);
      }
    }

    private void AlignControlsInGroup()
    {

    }

    /// <summary>
    /// Virtual so a derived list can supply the control another way. This version throws
    /// InvalidCastException unless the component is an alvevanDegreeControl.
    /// </summary>
    protected virtual alvevanDegreeControl UserControl
    {
      get
      {
        return (alvevanDegreeControl)Component;
      }
    }

    /// <summary>
    /// Sets a control property through its PropertyDescriptor, which lets the designer host raise
    /// change notifications. That way the new value is serialized into the form's code and supports
    /// undo, which a direct assignment would skip.
    /// </summary>
    private void SetProperty(string propertyName, object value)
    {
      // The indexer returns null when propertyName is not a property of the control, and the
      // SetValue call below would then throw NullReferenceException.
      PropertyDescriptor property = TypeDescriptor.GetProperties(this.UserControl)[propertyName];
      property.SetValue(this.UserControl, value);
    }

    /// <summary>
    /// Finds the child named by EMBEDDED_CONTROL_NAME in the control's Controls collection and
    /// casts it to DateEdit. The cast throws InvalidCastException if that child is another type.
    /// </summary>
    private void SetEmbeddedProperty(string propertyName, object value)
    {
      DevExpress.XtraEditors.DateEdit editControl = (DevExpress.XtraEditors.DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME];

      // Resolves propertyName one level under the edit control's Properties descriptor. The value
      // is written with Properties.DisplayFormat as the target object.
      PropertyDescriptor property = TypeDescriptor.GetProperties(editControl)[@"Properties"].GetChildProperties()[propertyName];
      property.SetValue(editControl.Properties.DisplayFormat, value);
    }

    /// <summary>
    /// Same as the overload above but one level deeper: Properties, then propertyName1, then
    /// propertyName2.
    /// </summary>
    private void SetEmbeddedProperty(string propertyName1, string propertyName2, object value)
    {
      DevExpress.XtraEditors.DateEdit editControl = (DevExpress.XtraEditors.DateEdit)UserControl.Controls[EMBEDDED_CONTROL_NAME];

      PropertyDescriptor property = TypeDescriptor.GetProperties(editControl)[@"Properties"].GetChildProperties()[propertyName1].GetChildProperties()[propertyName2];
      property.SetValue(editControl.Properties.DisplayFormat, value);
    }
  }
}
