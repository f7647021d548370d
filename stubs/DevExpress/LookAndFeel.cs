// Stand-in for DevExpress (namespace DevExpress.LookAndFeel), written from this project's callers only.
// Not DevExpress code: the look and feel holds the active style and skin name; nothing is skin-painted.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    /// <summary>The style in force: a LookAndFeelStyle, or WindowsXP while the XP theme is on.</summary>
    public enum ActiveLookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        WindowsXP,
        Skin
    }

    /// <summary>
    /// Style, skin and XP-theme setting. An owned look and feel follows Default until one of its
    /// own settings is made or assigned.
    /// </summary>
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel _default = new UserLookAndFeel(null) { _useDefault = false };

        private LookAndFeelStyle _style = LookAndFeelStyle.Skin;
        private string _skinName = "Caramel";
        private bool _useWindowsXPTheme;
        private bool _useDefault = true;

        public UserLookAndFeel(object owner)
        {
        }

        public static UserLookAndFeel Default
        {
            get { return _default; }
        }

        /// <summary>The look and feel whose settings are in force for this one.</summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return _useDefault ? _default : this; }
        }

        /// <summary>The style set last, or WindowsXP while the XP theme is on.</summary>
        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                return ActiveLookAndFeel._useWindowsXPTheme ? ActiveLookAndFeelStyle.WindowsXP
                    : (ActiveLookAndFeelStyle)Enum.Parse(typeof(ActiveLookAndFeelStyle), ActiveLookAndFeel._style.ToString());
            }
        }

        public string ActiveSkinName
        {
            get { return ActiveLookAndFeel._skinName; }
        }

        public string SkinName
        {
            get { return _skinName; }
            set { _skinName = value; _useDefault = false; }
        }

        public bool UseWindowsXPTheme
        {
            get { return _useWindowsXPTheme; }
            set { _useWindowsXPTheme = value; _useDefault = false; }
        }

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            SetStyle(LookAndFeelStyle.Skin);
        }

        public void SetStyle3D() { SetStyle(LookAndFeelStyle.Style3D); }

        public void SetFlatStyle() { SetStyle(LookAndFeelStyle.Flat); }

        public void SetUltraFlatStyle() { SetStyle(LookAndFeelStyle.UltraFlat); }

        public void SetOffice2003Style() { SetStyle(LookAndFeelStyle.Office2003); }

        /// <summary>Copies the style, skin and XP-theme setting of another look and feel.</summary>
        public void Assign(UserLookAndFeel source)
        {
            _style = source._style;
            _skinName = source._skinName;
            _useWindowsXPTheme = source._useWindowsXPTheme;
            _useDefault = source._useDefault && this != _default;
        }

        private void SetStyle(LookAndFeelStyle style)
        {
            _style = style;
            _useDefault = false;
        }
    }

    /// <summary>Component that designers drop on a form to carry the application's look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }
    }
}
