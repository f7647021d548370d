using System;
using TorraNor.Utilities.DevEx.DataEntry.Designers;
using TorraNor.Utilities.DataEntry;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.ComponentModel;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [Designer(typeof(alvevanFileFolderBoxDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(alvevanFileFolderBox), "Icons.ButtonEdit.bmp")]
    [DefaultBindingProperty("Text")]
    [ToolboxItem(true)]
    public class alvevanFileFolderBox : alvevanBaseControl<ButtonEdit>
    {
        private OpenFileDialog _openFileDialog = new OpenFileDialog();
        private FolderBrowserDialog _folderBrowserDialog = new FolderBrowserDialog();
        private SaveFileDialog _saveFileDialog = new SaveFileDialog();

        private FileBoxType _fileBoxType = FileBoxType.File;
        private string _filter = "All files (*.*)|*.*";

        #region Control Overrides
        public override ButtonEdit GetControlInstance()
        {
            return new ButtonEdit();
        }

        public override void SetControlOptions(ButtonEdit editControl)
        {
            _editControl.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Ellipsis)});
            _editControl.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(editControl_ButtonClick);
            _editControl.TextChanged += new EventHandler(editControl_TextChanged);
        }
        #endregion

        #region Public Property
        public FileBoxType DialogType
        {
            get { return _fileBoxType; }
            set { _fileBoxType = value; }
        }

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
        #endregion

        #region Events
        private void editControl_ButtonClick(
            object sender, 
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (_fileBoxType == FileBoxType.File)
                ExecuteFilePicker();
            else if (_fileBoxType == FileBoxType.Folder)
                ExecuteFolderPicker();
            else
                ExecuteSaveAsPicker();
        }

        private void ExecuteFilePicker()
        {
            _openFileDialog.FileName = string.IsNullOrEmpty(Text) ? "C:\\" : Text;
            _openFileDialog.Filter = Filter;
            if (_openFileDialog.ShowDialog(this) == DialogResult.OK)
                _editControl.EditValue = _openFileDialog.FileName;
        }

        private void ExecuteSaveAsPicker()
        {
            _saveFileDialog.FileName = string.IsNullOrEmpty(Text) ? "C:\\" : Text;
            _saveFileDialog.Filter = Filter;

            if (_saveFileDialog.ShowDialog(this) == DialogResult.OK)
                _editControl.EditValue = _saveFileDialog.FileName;
        }

        private void ExecuteFolderPicker()
        {
            _folderBrowserDialog.SelectedPath = string.IsNullOrEmpty(Text) ? "C:\\" : Text;
            if (_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                _editControl.EditValue = _folderBrowserDialog.SelectedPath;
        }

        private void editControl_TextChanged(object sender, EventArgs e)
        {
            if (this.TextChanged != null)
                this.TextChanged(this, new alvevanTextChangedEventArgs(base._userClick));
        }

        public event EventHandler<alvevanTextChangedEventArgs> TextChanged;
        #endregion

        #region Text Property
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return _editControl.EditValue == null ? string.Empty : _editControl.EditValue.ToString();
            }
            set
            {
                _userClick = false;
                _editControl.EditValue = value;
                _userClick = true;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
