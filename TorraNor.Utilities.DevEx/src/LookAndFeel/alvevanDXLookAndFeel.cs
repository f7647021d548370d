using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace TorraNor.Utilities.DevEx.LookAndFeel
{
	/// <summary>
	/// General class for manipulating or displaying DevEx controls
	/// </summary>
	public static class alvevanDXLookAndFeel
	{
		/// <summary>
		/// Display a dialog to edit the LookAndFeel
		/// </summary>
		/// <returns></returns>
		public static bool EditLookAndFeel(IWin32Window owner)
		{
			using( alvevanDXLookAndFeelDialog frm = new alvevanDXLookAndFeelDialog() )
				return frm.ShowDialog(owner) == DialogResult.OK;
		}

        /// <summary>
        /// Load the LookAndFeel from the registry
        /// </summary>
        [Obsolete("LookAndFeel now saved to configuration file. See frmMain.SetCustomFormSettingsFromConfig().")]
        public static void LoadLookAndFeelFromRegistry()
        {
            // The argument is ignored, since the overload below has an empty body and loads
            // nothing.
            LoadLookAndFeelFromRegistry("Default");
        }

        /// <summary>
        /// Load the LookAndFeel from the registry
        /// </summary>
        /// <param name="applicationName"></param>
        [Obsolete("LookAndFeel now saved to configuration file. See frmMain.SetCustomFormSettingsFromConfig().")]
		public static void LoadLookAndFeelFromRegistry(string applicationName)
		{
		}

        /// <summary>			
        /// Retrieve list of available styles
        /// </summary>
        public static List<string> GetStylesList()
		{
			// These strings must match the literals tested in the Style getter and setter exactly,
			// or a choice from this list falls through to Office 2003.
			return new List<string> {"3D Borders", "Flat", "UltraFlat", "Windows XP Theme", "Office 2003", "Skins"};
		}

        /// <summary>
        /// Get/Set the control's look and feel
        /// </summary>
        public static string Style 
		{ 
			get
			{
                ActiveLookAndFeelStyle lookAndFeelStyle = UserLookAndFeel.Default.ActiveStyle;
                // The XP theme flag is tested first because it overrides ActiveStyle; checking the
                // style first would report the wrong name while the theme is on.
                if (UserLookAndFeel.Default.ActiveLookAndFeel.UseWindowsXPTheme)
			        return "Windows XP Theme";
			    if (lookAndFeelStyle == ActiveLookAndFeelStyle.Style3D)
					return "3D Borders";
				if (lookAndFeelStyle == ActiveLookAndFeelStyle.Flat)
					return "Flat";
				if (lookAndFeelStyle == ActiveLookAndFeelStyle.UltraFlat)
					return "UltraFlat";
				if (lookAndFeelStyle == ActiveLookAndFeelStyle.Office2003)
					return "Office 2003";
				if (lookAndFeelStyle == ActiveLookAndFeelStyle.Skin)
					return "Skins";
				return "Office 2003";
			}
			set
			{
				// A null value throws here. An unknown name falls back to Office 2003, matching
				// the getter's default.
				if (value.Equals("Windows XP Theme")) 
					UserLookAndFeel.Default.UseWindowsXPTheme = true;
				else 
				{
					UserLookAndFeel.Default.UseWindowsXPTheme = false;
					if (value.Equals("Skins")) 
						UserLookAndFeel.Default.SetSkinStyle(Skin);
					else if (value.Equals("3D Borders")) 
						UserLookAndFeel.Default.SetStyle3D();
					else if (value.Equals("Flat")) 
						UserLookAndFeel.Default.SetFlatStyle();
					else if (value.Equals("UltraFlat")) 
						UserLookAndFeel.Default.SetUltraFlatStyle();
					else if (value.Equals("Office 2003")) 
						UserLookAndFeel.Default.SetOffice2003Style();
					else
						UserLookAndFeel.Default.SetOffice2003Style();
				}
			}
		}
	
		/// <summary>
		/// Retrieve list of available skins
		/// </summary>
		public static IEnumerable<string> GetSkinsList()
        {
            // "Black" is deliberately kept out of the offered skins. The list is materialised so
            // callers can enumerate it more than once.
            return SkinManager.Default.Skins
                .Cast<SkinContainer>()
                .Where(container => container.SkinName != "Black")
                .Select(container => container.SkinName).ToList();
        }

        /// <summary>
		/// Get/Set the control's skin 
		/// </summary>
		public static string Skin 
		{ 
			get
			{
				return UserLookAndFeel.Default.ActiveSkinName; 
			}
			set
			{
                UserLookAndFeel.Default.SkinName = value;
			}
		}

		/// <summary>
		/// Retrieves the read only column color for the specified grid.
		/// </summary>
		/// 
		/// <param name="grid">
		/// The <see cref="GridControl"/> to retrieve a read only column color for.
		/// </param>
		public static Color ReadOnlyColumnColor(GridControl grid) 
		{
			Color color = SystemColors.Control;

			// Only in skin mode is the colour taken from the grid's group-row skin element; every
			// other style uses the system control colour.
			if (string.Compare(Style, "Skins", true) == 0)
			{
				Skin skin = GridSkins.GetSkin(grid.LookAndFeel);
				SkinElement element = skin[GridSkins.SkinGridGroupRow];
				color = element.Color.BackColor;
			}

			return color;
		}

		/// <summary>
		/// Sets all read only columns within the grid's view to a readonly color.
		/// </summary>
		/// <param name="grid">
		/// The grid control to set the read only column colors for.
		/// </param>
		public static void SetReadOnlyColumnsColor(GridControl grid)
		{
			Color readOnlyColumnColor = ReadOnlyColumnColor(grid);
			// Assumes MainView is a ColumnView; any other view type gives null and the loop
			// throws.
			var view = grid.MainView as ColumnView;

			foreach (GridColumn column in view.Columns) 
            {
                // Only columns already marked read-only are changed. Focus is also blocked so the
                // user cannot tab into them.
                if (column.OptionsColumn.ReadOnly) 
                {
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.AllowFocus = false;
                    column.AppearanceCell.BackColor = readOnlyColumnColor;
                }
            }
		}
	}
}
