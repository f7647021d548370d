/*
 * Supplies the design-time smart-tag panel for alvevanCalculatorControl. The designer builds one
 * action list and hands it to the host, which calls GetSortedActionItems to lay out headers, text
 * notes, property rows and a method link. Each property row reads straight from the control and
 * writes through SetProperty, which applies the value via the control's PropertyDescriptor so the
 * designer registers the change. The embedded-control helpers reach into the child control named
 * by EMBEDDED_CONTROL_NAME.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers 
{
  #region designer verbs
  /// <summary>
  /// Smart-tag panel for alvevanCalculatorControl. Item names must match the public properties of this
  /// class, because the panel finds them by name.
  /// </summary>
  class alvevanCalculatorControlList : DesignerActionList
  {
    #region protected

    #region const
    /// <summary>
    /// Key passed to Controls[...] to find the child editor inside the user control, so the helpers
    /// depend on a child carrying exactly this name.
    /// </summary>
    const string EMBEDDED_CONTROL_NAME = "editControl";
    #endregion

    #endregion

    public alvevanCalculatorControlList(System.ComponentModel.IComponent component)
      : base(component)
    {

    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Items show in this order, and each one's category string must equal a header's text to be
      // grouped under it; the method item names AlignControlsInGroup, which the panel looks up on
      // this list by that string.
      DesignerActionItemCollection items = new DesignerActionItemCollection(){
        new DesignerActionHeaderItem("General"),
        new DesignerActionPropertyItem("Value", "Value", "General", "Set the default value."),
        new DesignerActionPropertyItem("Format", "Format", "General", "Set the default value."),
        new DesignerActionPropertyItem("ReadOnly", "Read Only", "General", "Set the control read-only."),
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
    /// Getters read the control directly, while setters go through SetProperty so the change passes
    /// through the component change service, which keeps designer undo and code serialization in
    /// step with the new value.
    /// </summary>
    public decimal Value
    {
      get { return this.UserControl.Value; }
      set { this.SetProperty("Value", value); }
    }
    public string Format
    {
      get { return this.UserControl.Format; }
      set { this.SetProperty("Format", value); }
    }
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
    public int PrefixWidth
    {
      get { return this.UserControl.PrefixWidth; }
      set { this.SetProperty("PrefixWidth", value); }
    }
    private void AlignControlsInGroup()
    {
      return;
    }
    #endregion

    #region private

    /// <summary>
    /// Cast of the component this list was created for; it throws InvalidCastException if the list
    /// is attached to any other type.
    /// </summary>
    private alvevanCalculatorControl UserControl
    {
      get
      {
        return (alvevanCalculatorControl)this.Component;
      }
    }

    /// <summary>
    /// Looks up the descriptor by property name on the control. A name the control does not expose
    /// makes the indexer return null, and SetValue then throws NullReferenceException.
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

  #region designer
  class alvevanCalculatorControlDesigner : System.Windows.Forms.Design.ControlDesigner
  {
    /// <summary>
    /// Built on first access and reused on every later read.
    /// </summary>
    private DesignerActionListCollection _actionLists;

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Lazy creation means the host gets the same list instance each time it reads ActionLists,
        // with alvevanCalculatorControlList bound to this designer's component.
        if (null == _actionLists)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new alvevanCalculatorControlList(this.Component));
        }
        return _actionLists;
      }
    }
  }  
  #endregion

}
