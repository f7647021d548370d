/*
 * Supplies the design-time smart-tag panel for alvevanLookUpEdit. GetSortedActionItems lays out
 * grouped headers, text notes, property rows and two method links, and each property row reads
 * from the control and writes through SetProperty, which applies the value via the control's
 * PropertyDescriptor so the designer registers the change. The Data group holds only a note,
 * leaving binding to the property grid.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers 
{
  #region designer verbs
  /// <summary>
  /// Smart-tag panel for alvevanLookUpEdit. Every property item below is matched by name to a public
  /// property of this class, so renaming either side breaks the panel entry.
  /// </summary>
  class alvevanLookUpEditList : DesignerActionList
  {
    #region protected

    #region const
    /// <summary>
    /// Name used to look up the child control in Controls, so the embedded-property helpers rely on
    /// a child with exactly this name.
    /// </summary>
    const string EMBEDDED_CONTROL_NAME = "editControl";
    #endregion

    #endregion

    public alvevanLookUpEditList(System.ComponentModel.IComponent component)
      : base(component)
    {

    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Each item's category string must match a header text for it to be grouped there; EditItems
      // and AlignControlsInGroup are resolved by name on this list, so these strings must track
      // the method names.
      DesignerActionItemCollection items = new DesignerActionItemCollection()
      {
        new DesignerActionHeaderItem("General"),
        new DesignerActionPropertyItem("ReadOnly", "Read Only", "General", "Set the control read-only."),
        new DesignerActionMethodItem(this, "EditItems", "Edit Items", "General"), 
        new DesignerActionHeaderItem("Data"),
        new DesignerActionTextItem("Set databinding in the Property grid.", "Data"),
        new DesignerActionHeaderItem("Labels"),
        new DesignerActionTextItem("Prefix supports html markup", "Labels"),
        new DesignerActionPropertyItem("Prefix", "Prefix", "Labels", "Label to display before the date."),
        new DesignerActionPropertyItem("Suffix", "Suffix", "Labels", "Label to display after the date."),
        new DesignerActionPropertyItem("PrefixWidth", "Prefix Width", "Labels", "Overide the calculated width to the entered value."),
        new DesignerActionPropertyItem("PrefixColon", "Prefix Colon", "Labels", "Display a colon automatically after the Prefix."),
        new DesignerActionPropertyItem("SuffixParentheses", "Suffix Parentheses", "Labels", "Display parentheses automatically around the Suffix."),
        new DesignerActionHeaderItem("Actions"),
        new DesignerActionTextItem("Not currently implemented", "Actions"),
        new DesignerActionMethodItem(this, "AlignControlsInGroup" , "Align Other Controls In Group", "Actions")
      };

      return items;
    }

    #region public
    /// <summary>
    /// Setting through SetProperty rather than assigning the control directly lets the component
    /// change service record the edit for undo and code serialization.
    /// </summary>
    public string Prefix
    {
      get { return this.UserControl.Prefix; }
      set { this.SetProperty("Prefix", value); }
    }
    public string Suffix
    {
      get { return this.UserControl.Suffix; }
      set { this.SetProperty("Suffix", value); }
    }
    public bool ReadOnly
    {
      get { return this.UserControl.ReadOnly; }
      set { this.SetProperty("ReadOnly", value); }
    }
    public bool SuffixParentheses
    {
      get { return this.UserControl.SuffixParentheses; }
      set { this.SetProperty("SuffixParentheses", value); }
    }
    public bool PrefixColon
    {
      get { return this.UserControl.PrefixColon; }
      set { this.SetProperty("PrefixColon", value); }
    }
    /// <summary>
    /// The int type here must match the control's PrefixWidth, because SetProperty hands the boxed
    /// value to that property's descriptor unchanged.
    /// </summary>
    public int PrefixWidth
    {
      get { return this.UserControl.PrefixWidth; }
      set { this.SetProperty("PrefixWidth", value); }
    }
    private void AlignControlsInGroup()
    {
      return;
    }
    private void EditItems()
    {
      return;
    }
    #endregion

    #region private

    /// <summary>
    /// Cast throws if this list is attached to a component that is not an alvevanLookUpEdit.
    /// </summary>
    private alvevanLookUpEdit UserControl
    {
      get
      {
        return (alvevanLookUpEdit)this.Component;
      }
    }

    /// <summary>
    /// Fetches the descriptor for propertyName on the control and sets it; an unknown name makes
    /// the indexer return null, so SetValue throws NullReferenceException.
    /// </summary>
    private void SetProperty(string propertyName, object value)
    {
      System.ComponentModel.PropertyDescriptor descriptor = System.ComponentModel.TypeDescriptor.GetProperties(this.UserControl)[propertyName];
      descriptor.SetValue(this.UserControl, value);
    }
    private void SetEmbeddedProperty(string propertyName, object value)
    {
      System.ComponentModel.PropertyDescriptor descriptor = System.ComponentModel.TypeDescriptor.GetProperties(this.UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName];
      descriptor.SetValue(((DevExpress.XtraEditors.DateEdit)this.UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
    }
    private void SetEmbeddedProperty(string propertyName1, string propertyName2, object value)
    {
      System.ComponentModel.PropertyDescriptor descriptor =  System.ComponentModel.TypeDescriptor.GetProperties(this.UserControl.Controls[EMBEDDED_CONTROL_NAME])["Properties"].GetChildProperties()[propertyName1].GetChildProperties()[propertyName2];
        descriptor.SetValue(((DevExpress.XtraEditors.DateEdit)this.UserControl.Controls[EMBEDDED_CONTROL_NAME]).Properties.DisplayFormat, value);
    }

    #endregion

  }
  #endregion

}
