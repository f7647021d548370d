/*
 * A single-row WinForms control that shows a status label, a Cancel button and one of three
 * DevExpress views: a percent bar, a marquee or read-only comment text. SetCallbackContents uses
 * level-0 items to pick the view and builds the label from the Caption and a level-1 item. Show
 * and Close switch visibility together with _isProgressVisible, and the Resize handler lays out
 * the row only while that flag is set. Setting Task shows the Cancel button, which asks the worker
 * to cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TorraNor.Utilities.BackgroundTask;

namespace TorraNor.Utilities.UI
{
	/// <summary>
	/// Info control, non modal control used as progress bar
	/// </summary>
	[DefaultBindingProperty("Text")]
	public class alvevanProgressBarDisplay : UserControl, IDisplaysBackgroundTaskProgress, ICanCancelBackgroundTask
	{
		/// <summary>
		/// Set by Show and cleared by Close; the Resize handler only positions the child controls
		/// while it is true.
		/// </summary>
		private bool _isProgressVisible = false;
		private string _text = "";
		private bool _continue = true;

		private BackgroundWorker _task;

		private System.ComponentModel.IContainer components = null;
		private Label lblStatus;
		/// <summary>
		/// An invisible auto-sizing label that measures the status text's width, which is then
		/// given to lblStatus.
		/// </summary>
		private Label lblHidden;
		private DevExpress.XtraEditors.ProgressBarControl progressControl;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeControl;
		private DevExpress.XtraEditors.TextEdit commentControl;

		/// <summary>
		/// Shows the Cancel button only when a worker is set, then lays the row out again.
		/// </summary>
		public BackgroundWorker Task
		{
			get { return _task; }
			set
			{
				_task = value;
				if (_task != null)
					btnCancel.Visible = true;
				else
					btnCancel.Visible = false;
				alvevanProgressBar_Resize(null, null);
			}
		}

		/// <summary>
		/// Label Text
		/// </summary>
		[Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Text
		{
			get { return lblStatus.Text; }
			set
			{
				lblStatus.Text = value;
				// Re-layout, so the label is re-measured and the bar is resized around the new
				// text.
				alvevanProgressBar_Resize(null, null);
			}
		}

		private Color _backColor = Color.FromKnownColor(KnownColor.Control);
		public override Color BackColor
		{
			get { return _backColor; }
			set
			{
				_backColor = value;
				base.BackColor = _backColor;
				lblStatus.BackColor = _backColor;
			}
		}

		/// <summary>
		/// Display the progress bar
		/// </summary>
		public alvevanProgressBarDisplay()
		{
			try
			{
				InitializeComponent();

				lblStatus.Text = "";
				commentControl.Visible = false;
				progressControl.Visible = false;
				marqueeControl.Visible = false;
			}
			catch { }
		}

		private void alvevanProgressBar_Resize(object sender, EventArgs e)
		{
			// The height is always forced to the button's height, even while hidden.
			this.Height = btnCancel.Size.Height;
			if (_isProgressVisible)
			{
				// With text, the label is sized to its measured width at the left, the button sits
				// at the right edge, and the views fill the space between with a 2 px gap. At 448
				// wide, with a 60 px label and a 47 px button, the bar is 448-60-47-2 = 339 wide
				// at x 60, and the button is at x 401.
				if (lblStatus.Text.Length > 0)
				{
					lblHidden.Text = lblStatus.Text;
					lblStatus.Location = new Point(0, 0);
					lblStatus.Size = new Size(lblHidden.Size.Width, btnCancel.Height);

					btnCancel.Location = new Point(Size.Width - btnCancel.Width, 0);

					progressControl.Size = new Size(
						Size.Width - lblStatus.Size.Width - btnCancel.Width - 2,
						btnCancel.Height);
					progressControl.Location = new Point(
						Size.Width - progressControl.Size.Width - btnCancel.Width - 2,
						0);
					marqueeControl.Size = progressControl.Size;
					marqueeControl.Location = progressControl.Location;

					commentControl.Size = progressControl.Size;
					commentControl.Location = progressControl.Location;
				}
				else
				{
					// Without text, the button sits 2 px in from the right edge and the bar fills
					// everything to its left: at 448 wide, a 399 px bar at 0, then the button at
					// 399.
					btnCancel.Location = new Point(Size.Width - btnCancel.Width-2, 0);

					progressControl.Size = new Size(
						Size.Width - btnCancel.Width - 2,
						btnCancel.Height);
					progressControl.Location = new Point(0,0);
					marqueeControl.Size = progressControl.Size;
					marqueeControl.Location = progressControl.Location;

					commentControl.Size = progressControl.Size;
					commentControl.Location = progressControl.Location;
				}
			}
			this.Refresh();
		}

		private void alvevanProgressBar_Load(object sender, EventArgs e)
		{
			// In the designer the control is painted InactiveCaption so it stays visible.
			if (this.DesignMode)
			{
				BackColor = Color.FromKnownColor(KnownColor.InactiveCaption);
			}
			else
			{
				BackColor = _backColor;
			}
		}

		/// <summary>
		/// Set the Custom alvevanCallback values
		/// </summary>
		/// <param name="contents"></param>
		public void SetCallbackContents(alvevanCallbackContents contents)
		{
			this.SuspendLayout();
			string detailText = null;
			if (contents != null)
			{
				foreach (alvevanCallbackContent item in contents)
				{
					if (item.Level == 1)
					{
						// Text is a format string taking Value and Max: "Row {0} of {1}" with 5
						// and 20 gives "Row 5 of 20". When several level-1 items come, the last
						// one wins.
						detailText = string.Format(item.Text, item.Value, item.Max);
					}
					else if (item.Level == 0)
					{
						if (contents.Count == 0)
							detailText = item.Text;

						// Each level-0 item shows one view and hides the other two, so the last
						// such item decides what stays visible.
						if (item.IsMarquee)
						{
							marqueeControl.Visible = true;
							progressControl.Visible = false;
							commentControl.Visible = false;
						}
						else if (item.IsProgress)
						{
							// The value is scaled to a percent and clamped to 0 to 100. Min 0, Max
							// 50 and Value 20 give 40. Value at Min gives 0, also when Max equals Min.
							progressControl.EditValue = item.Value == item.Min ? 0 : (int)Math.Max(0d, Math.Min(100d, ((item.Value - item.Min) * 100d) / (item.Max - item.Min)));
							marqueeControl.Visible = false;
							progressControl.Visible = true;
							commentControl.Visible = false;
						}
						else if (item.IsComment)
						{
							commentControl.Text = item.Comment;
							marqueeControl.Visible = false;
							progressControl.Visible = false;
							commentControl.Visible = true;
						}
						else
						{
							marqueeControl.Visible = false;
							progressControl.Visible = false;
							commentControl.Visible = false;
						}
					}
				}

				// The label changes only when a Caption is given; otherwise it keeps its previous
				// text.
				if (!string.IsNullOrEmpty(contents.Caption))
				{
					if (string.IsNullOrEmpty(detailText))
						Text = contents.Caption;
					else
						Text = contents.Caption + ": " + detailText;
				}
			}
			else
			{
				// Null contents clear both texts and hide all three views.
				lblStatus.Text = "";
				commentControl.Text = "";
				marqueeControl.Visible = false;
				progressControl.Visible = false;
				commentControl.Visible = false;
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Show the control.
		/// </summary>
		public void Show(IWin32Window parent)
		{
			this.Visible = true;
			// The flag has to be set before the resize call, or the child controls would not be
			// laid out.
			_isProgressVisible = true;
			alvevanProgressBar_Resize(null, null);
		}

		/// <summary>
		/// Hide the control
		/// </summary>
		public void Close()
		{
			this.Visible = false;
			_isProgressVisible = false;
			alvevanProgressBar_Resize(null, null);
		}


		public void CancelTask()
		{
			// The text changes before the request. CancelAsync only sets the worker's
			// CancellationPending, and it throws unless the worker has WorkerSupportsCancellation
			// set.
			Text = "Cancelling, please wait ...";
			if (Task != null)
				Task.CancelAsync();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CancelTask();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!InvokeRequired)
				{
					if (disposing && (components != null))
					{
						components.Dispose();
					}
					base.Dispose(disposing);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// These are the starting designer sizes and positions; the Resize handler replaces them
		/// once the control is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStatus = new Label();
			this.lblHidden = new Label();
			this.progressControl = new DevExpress.XtraEditors.ProgressBarControl();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.marqueeControl = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.commentControl = new DevExpress.XtraEditors.TextEdit();
			((ISupportInitialize)(this.progressControl.Properties)).BeginInit();
			((ISupportInitialize)(this.marqueeControl.Properties)).BeginInit();
			((ISupportInitialize)(this.commentControl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = AnchorStyles.Left;
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.Location = new Point(3, -1);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new Size(53, 20);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = "Status";
			this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblHidden
			// 
			this.lblHidden.AutoSize = true;
			this.lblHidden.Location = new Point(162, 3);
			this.lblHidden.Name = "lblHidden";
			this.lblHidden.Size = new Size(41, 13);
			this.lblHidden.TabIndex = 3;
			this.lblHidden.Text = "Hidden";
			this.lblHidden.TextAlign = ContentAlignment.MiddleLeft;
			this.lblHidden.Visible = false;
			// 
			// progressControl
			// 
			this.progressControl.Anchor = AnchorStyles.None;
			this.progressControl.Location = new Point(181, 0);
			this.progressControl.Name = "progressControl";
			this.progressControl.Properties.ShowTitle = true;
			this.progressControl.Size = new Size(210, 20);
			this.progressControl.TabIndex = 4;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Right;
			this.btnCancel.Location = new Point(397, -1);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(47, 20);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// marqueeControl
			// 
			this.marqueeControl.Anchor = AnchorStyles.None;
			this.marqueeControl.EditValue = 0;
			this.marqueeControl.Location = new Point(181, 1);
			this.marqueeControl.Name = "marqueeControl";
			this.marqueeControl.Size = new Size(210, 20);
			this.marqueeControl.TabIndex = 6;
			// 
			// commentControl
			// 
			this.commentControl.Location = new Point(223, 1);
			this.commentControl.Name = "commentControl";
			this.commentControl.Properties.ReadOnly = true;
			this.commentControl.Size = new Size(210, 20);
			this.commentControl.TabIndex = 7;
			// 
			// alvevanProgressBarDisplay
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.GradientInactiveCaption;
			this.Controls.Add(this.commentControl);
			this.Controls.Add(this.marqueeControl);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.progressControl);
			this.Controls.Add(this.lblHidden);
			this.Controls.Add(this.lblStatus);
			this.Name = "alvevanProgressBarDisplay";
			this.Size = new Size(448, 20);
			this.Load += new EventHandler(this.alvevanProgressBar_Load);
			this.Resize += new EventHandler(this.alvevanProgressBar_Resize);
			((ISupportInitialize)(this.progressControl.Properties)).EndInit();
			((ISupportInitialize)(this.marqueeControl.Properties)).EndInit();
			((ISupportInitialize)(this.commentControl.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}

}
