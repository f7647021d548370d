// Stand-in for DevExpress (namespace DevExpress.Skins), written from this project's callers only.
// Not DevExpress code: a small fixed set of skin names, each with the grid colours the callers read.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    /// <summary>The skins known to the application.</summary>
    public class SkinManager
    {
        private static readonly SkinManager _default = new SkinManager();

        private readonly SkinContainer[] _skins =
        {
            new SkinContainer("Black", Color.FromArgb(64, 64, 64)),
            new SkinContainer("Blue", Color.FromArgb(199, 216, 237)),
            new SkinContainer("Caramel", Color.FromArgb(240, 228, 200)),
            new SkinContainer("Coffee", Color.FromArgb(225, 215, 195)),
            new SkinContainer("Money Twins", Color.FromArgb(210, 225, 245))
        };

        public static SkinManager Default
        {
            get { return _default; }
        }

        public IEnumerable Skins
        {
            get { return _skins; }
        }

        internal SkinContainer this[string skinName]
        {
            get { return _skins.FirstOrDefault(s => s.SkinName == skinName) ?? _skins[0]; }
        }
    }

    /// <summary>A named skin with its grid skin.</summary>
    public class SkinContainer
    {
        internal SkinContainer(string skinName, Color gridGroupRow)
        {
            SkinName = skinName;
            GridSkin = new Skin();
            GridSkin.Add(GridSkins.SkinGridGroupRow, new SkinElement(gridGroupRow));
        }

        public string SkinName { get; private set; }

        internal Skin GridSkin { get; private set; }
    }

    /// <summary>The elements of one skin, by element name.</summary>
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> _elements = new Dictionary<string, SkinElement>();

        public SkinElement this[string elementName]
        {
            get { return _elements[elementName]; }
        }

        internal void Add(string elementName, SkinElement element)
        {
            _elements.Add(elementName, element);
        }
    }

    public class SkinElement
    {
        internal SkinElement(Color backColor)
        {
            Color = new SkinColor { BackColor = backColor };
        }

        public SkinColor Color { get; private set; }
    }

    public class SkinColor
    {
        public Color BackColor { get; internal set; }
    }

    /// <summary>The grid's skin of the active skin of a look and feel.</summary>
    public static class GridSkins
    {
        public const string SkinGridGroupRow = "GridGroupRow";

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return SkinManager.Default[lookAndFeel.ActiveSkinName].GridSkin;
        }
    }
}
