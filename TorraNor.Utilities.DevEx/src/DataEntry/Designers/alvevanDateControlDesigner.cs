/*
 * Gives the date control a smart-tag panel in the Windows Forms designer. The designer builds one
 * action list around its component and returns that same collection on every later read.
 * GetSortedActionItems lays out the panel, and the designer binds each property or method item to
 * the member of the list with the same name. Those list properties read straight from the control
 * and write through SetProperty, so edits made in the panel pass through the component's property
 * descriptors.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
  /// <summary>
  /// Supplies the smart-tag panel for alvevanDateControl. The action list is created on first request
  /// and the same collection is returned afterwards.
  /// </summary>
  internal class alvevanDateControlDesigner : ControlDesigner
  {
    /// <summary>
    /// Null until ActionLists is first read, then holds the one list built for this designer's
    /// component.
    /// </summary>
    private DesignerActionListCollection _actionLists;

    // This property supplies the smart tag action lists for the control

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Built only on the first read, so later reads return the same list object instead of a
        // new one each time.
        if (null == _actionLists)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new alvevanDateControlList(this.Component));
        }
        return _actionLists;
      }
    }
  }

  /// <summary>
  /// A simple list of items that will appear in the Actions panel
  /// </summary>
  internal class alvevanDateControlList : DesignerActionList
  {
    private const string EmbeddedControlName = @"editControl";

    // The constructor associates the control 
    // with the smart tag list.

    public alvevanDateControlList(IComponent component)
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
      // Items group by their category string. Each header starts a group, and every text, property
      // or method item naming that category appears under it in the order added.
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      items.Add(new DesignerActionHeaderItem(@"General"));
      // The first argument is a member name that the panel resolves to a public property on this
      // list, so "Date" binds to the Date property below. A rename there must be matched here.
      items.Add(new DesignerActionPropertyItem(@"Date", @"Date", @"General", @"The date to display."));
      // The label shown is "Format", but the bound member is the DateFormat property.
      items.Add(new DesignerActionPropertyItem(@"DateFormat", @"Format", @"General", @"The date format specifier use to format the date."));
      items.Add(new DesignerActionPropertyItem(@"ReadOnly", @"Read Only", @"General", @"Set the control read-only."));

      items.Add(new DesignerActionHeaderItem(@"Labels"));
      items.Add(new DesignerActionTextItem(@"Prefix supports html markup", @"Labels"));
      items.Add(new DesignerActionPropertyItem(@"Prefix", @"Prefix", @"Labels", @"Label to display before the date."));
      items.Add(new DesignerActionPropertyItem(@"Suffix", @"Suffix", @"Labels", @"Label to display after the date."));
      items.Add(new DesignerActionPropertyItem(@"PrefixWidth", @"Prefix Width", @"Labels", @"Overide the calculated width to the entered value."));
      items.Add(new DesignerActionPropertyItem(@"PrefixColon", @"Prefix Colon", @"Labels", @"Display a colon automatically after the Prefix."));
      items.Add(new DesignerActionPropertyItem(@"SuffixParentheses", @"Suffix Parentheses", @"Labels", @"Display parentheses automatically around the Suffix."));

      items.Add(new DesignerActionHeaderItem(@"Actions"));
      items.Add(new DesignerActionTextItem(@"Not currently implemented", @"Actions"));
      // Method items also bind by name. Clicking this one runs AlignControlsInGroup on this list.
      items.Add(new DesignerActionMethodItem(this, @"AlignControlsInGroup", @"Align Other Controls In Group", @"Actions"));

      return items;
    }

    /// <summary>
    /// The getter reads the control directly, and the setter goes through SetProperty. Every
    /// property below follows the same pattern.
    /// </summary>
    public DateTime Date
    {
      get
      {
        return this.UserControl.Date;
      }
      set
      {
        SetProperty(@"Date", value);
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

    public string DateFormat
    { 
      get
      {
        return UserControl.DateFormat;
      }
      set
      {
        SetProperty(@"DateFormat", value);
      }
    }

    private void AlignControlsInGroup()
    {
 
    }

    private alvevanDateControl UserControl
    {
      get
      {
        // Throws InvalidCastException if the designer is attached to anything other than an
        // alvevanDateControl.
        return (alvevanDateControl)Component;
      }
    }

    /// <summary>
    /// Writing through the PropertyDescriptor instead of assigning to the control directly lets the
    /// designer host raise its component-change notifications. The edit is then serialized into the
    /// form's code and can be undone. A plain assignment would change only the live control.
    /// </summary>
    private void SetProperty(string propertyName, object value)
    {
      // The indexer returns null for an unknown name, so propertyName must be a property of
      // alvevanDateControl or SetValue fails with NullReferenceException.
      PropertyDescriptor property = TypeDescriptor.GetProperties(this.UserControl)[propertyName];
      property.SetValue(this.UserControl, value);
    }

    /// <summary>
    /// Looks up the child whose Name is EmbeddedControlName and casts it to DateEdit. The cast
    /// throws InvalidCastException if that child has another type.
    /// </summary>
    private void SetEmbeddedProperty(string propertyName, object value)
    {
      DevExpress.XtraEditors.DateEdit editControl = (DevExpress.XtraEditors.DateEdit)UserControl.Controls[EmbeddedControlName];

      // Takes the descriptor one level under the edit control's Properties object, then writes the
      // value with Properties.DisplayFormat as the target.
      PropertyDescriptor property = TypeDescriptor.GetProperties(editControl)[@"Properties"].GetChildProperties()[propertyName];
      property.SetValue(editControl.Properties.DisplayFormat, value);
    }

    /// <summary>
    /// Does the same lookup one level deeper: Properties, then propertyName1, then propertyName2
    /// beneath it. The value is again written against Properties.DisplayFormat.
    /// </summary>
    private void SetEmbeddedProperty(string propertyName1, string propertyName2, object value)
    {
      DevExpress.XtraEditors.DateEdit editControl = (DevExpress.XtraEditors.DateEdit)UserControl.Controls[EmbeddedControlName];

      PropertyDescriptor property = TypeDescriptor.GetProperties(editControl)[@"Properties"].GetChildProperties()[propertyName1].GetChildProperties()[propertyName2];
      property.SetValue(editControl.Properties.DisplayFormat, value);
    }
  }
}
