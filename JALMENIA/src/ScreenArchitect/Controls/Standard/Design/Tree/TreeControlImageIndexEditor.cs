using System.Drawing;
using System.Drawing.Design;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    /// <summary>
    /// Paints the thumbnail of the chosen icon next to the value; the choice itself is the
    /// converter's list of standard values.
    /// </summary>
    public class TreeControlImageIndexEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            var icons = TreeControlImageIndexConverter.GetIcons(e.Context);
            if (icons != null && e.Value is int && (int)e.Value > 0 && (int)e.Value <= icons.Images.Count)
            {
                e.Graphics.DrawImage(icons.Images[(int)e.Value - 1].Thumbnail, e.Bounds);
            }
        }
    }
}
