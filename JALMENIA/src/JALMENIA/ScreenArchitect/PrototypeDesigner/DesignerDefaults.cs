using System.Drawing;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    /// <summary>
    /// Provides defaults for the designer.
    /// </summary>
    public static class DesignerDefaults
    {
        /// <summary>
        /// Anchor styles for a screen.
        /// </summary>
        public const AnchorStyles ScreenAnchors = AnchorStyles.Left | AnchorStyles.Top;

        /// <summary>
        /// Offsets for places screens left coordinate 15 pixels away from the convention control.
        /// </summary>
        public const int ScreenOffsetLeft = 15;

        /// <summary>
        /// Offsets for places screens top coordinate 15 pixels away from the convention control.
        /// </summary>
        public const int ScreenOffsetTop = 15;

        /// <summary>
        /// Offsets for places screens 15 pixels away from the convention control.
        /// </summary>
        public static readonly Point ScreenOffset = new Point(ScreenOffsetLeft, ScreenOffsetTop);
    }
}
