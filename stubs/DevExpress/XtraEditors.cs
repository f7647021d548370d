// Stand-in for DevExpress (containers, labels, buttons and enums of DevExpress.XtraEditors),
// written from this project's callers only. Not DevExpress code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum HighlightStyle
    {
        Default,
        Standard,
        Skinned
    }

    /// <summary>A push button (also an IButtonControl for AcceptButton/CancelButton).</summary>
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
    }
}
