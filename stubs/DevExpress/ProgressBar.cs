// Stand-in for DevExpress (ProgressBarControl and MarqueeProgressBarControl of
// DevExpress.XtraEditors), written from this project's callers only. Not DevExpress code.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A bar filled to EditValue percent (0-100); with Properties.ShowTitle the percentage is
    /// written on it.
    /// </summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            Size = new Size(100, 18);
        }

        public new RepositoryItemProgressBar Properties
        {
            get { return (RepositoryItemProgressBar)base.Properties; }
        }

        /// <summary>The position, EditValue as a whole percent held within 0-100.</summary>
        public int Position
        {
            // Position here has no setter and is only read from EditValue, held to a fixed 0-100
            // range, whereas DevExpress ProgressBarControl has a settable Position bounded by
            // Properties.Minimum and Properties.Maximum.
            get
            {
                int value;
                try
                {
                    value = EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    value = 0;
                }
                return Math.Max(0, Math.Min(100, value));
            }
        }

        /// <summary>The percentage text, shown when ShowTitle is on.</summary>
        private string Title
        {
            get { return Position.ToString(CultureInfo.CurrentCulture) + "%"; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemProgressBar();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.Clear(SystemColors.Window);
            int filled = (bounds.Width - 1) * Position / 100;
            if (filled > 0)
            {
                using (Brush brush = new SolidBrush(SystemColors.Highlight))
                    e.Graphics.FillRectangle(brush, 1, 1, filled, bounds.Height - 1);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            if (Properties.ShowTitle)
                TextRenderer.DrawText(e.Graphics, Title, Font, bounds, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>An indeterminate bar: a block that moves across while the control is shown.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        private const int BlockWidthPercent = 25;
        private readonly Timer _timer;
        private int _offset;

        public MarqueeProgressBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            Size = new Size(100, 18);
            _timer = new Timer();
            // The step time is fixed at 50 ms here, while DevExpress MarqueeProgressBarControl
            // takes its speed from Properties.MarqueeAnimationSpeed.
            _timer.Interval = 50;
            _timer.Tick += delegate { Step(); };
        }

        public new RepositoryItemMarqueeProgressBar Properties
        {
            get { return (RepositoryItemMarqueeProgressBar)base.Properties; }
        }

        /// <summary>Moves the block one step, wrapping round at the right end.</summary>
        private void Step()
        {
            int block = Math.Max(1, Width * BlockWidthPercent / 100);
            _offset += Math.Max(1, Width / 50);
            if (_offset > Width)
                _offset = -block;
            Invalidate();
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMarqueeProgressBar();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            _timer.Enabled = Visible && IsHandleCreated;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _timer.Enabled = Visible;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            _timer.Enabled = false;
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.Clear(SystemColors.Window);
            int block = Math.Max(1, Width * BlockWidthPercent / 100);
            using (Brush brush = new SolidBrush(SystemColors.Highlight))
                e.Graphics.FillRectangle(brush, _offset, 1, block, bounds.Height - 1);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
