using System;

using System.Drawing;
using System.Windows.Forms;

namespace TorraNor.Utilities.UI
{
	public class alvevanWin32Window : IWin32Window
	{
		private IntPtr _handle = IntPtr.Zero;

		public alvevanWin32Window(int handle)
		{
			// The handle is widened from a 32-bit int.
			_handle = new IntPtr(handle);
		}

		public IntPtr Handle
		{
			get { return _handle; }
		}

		/// <summary>
		/// Location that centers the Child Form on the Parent Form,
		/// or on the primary screen when there is no Parent Form
		/// </summary>
		/// <param name="childForm"></param>
		/// <param name="parentForm"></param>
		public static Point GetCenteredFormLocation(Form childForm, Form parentForm)
		{
			// Integer division; a 400-wide parent at X 100 with a 200-wide child gives X
			// 100+200-100 = 200.
			if (parentForm != null)
				return new Point(
					parentForm.Location.X + parentForm.Size.Width / 2 - childForm.Size.Width / 2,
					parentForm.Location.Y + parentForm.Size.Height / 2 - childForm.Size.Height / 2);
			else
				return new Point(
					Screen.PrimaryScreen.Bounds.Left + Screen.PrimaryScreen.Bounds.Width / 2 - childForm.Size.Width / 2,
					Screen.PrimaryScreen.Bounds.Top + Screen.PrimaryScreen.Bounds.Height / 2 - childForm.Size.Height / 2);
		}
	}
}
