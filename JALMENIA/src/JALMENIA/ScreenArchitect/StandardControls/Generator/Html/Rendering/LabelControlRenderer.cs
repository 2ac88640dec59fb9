/*
 * Renders a label as a positioned text element whose text is wrapped in advance to the control's
 * width. The text is measured with the label's font, or a default prototype label font when none
 * is set, to find where the alignment places it inside the control. That offset, plus a small
 * horizontal tweak, moves the rendered element. Width and height must both be positive, or an
 * ArgumentException is thrown.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScreenArchitect.Controls.Standard.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class LabelControlRenderer : RendererBase<LabelControl>
    {
        /// <summary>
        /// Adds 2px to x when the alignment translates to StringAlignment.Center and 3px for every
        /// other alignment. For example, a centred offset of (10,4) becomes (12,4).
        /// </summary>
        private static Point TweakTextOffset(Point point, ContentAlignment alignment)
        {
            var aligned = alignment.TranslateAlignment();
            switch (aligned)
            {
                case StringAlignment.Center:
                    point.Offset(2, 0);
                    break;
                default:
                    point.Offset(3, 0);
                    break;
            }
            return point;
        }

        /// <summary>
        /// Measures the text within the control's size using flags for its alignment.
        /// ContentAlignmentUtils then gives the position of that text box inside the control, and
        /// the tweak is applied last.
        /// </summary>
        private static Point CalculateTextOffset(LabelControl label)
        {
            var textSize = TextRenderer.MeasureText(label.Text, GetFont(label), label.Size, label.TextAlign.GetFlagsForAlignment());
            var offset = ContentAlignmentUtils.CalculateOffset(label.Size, textSize, label.TextAlign);
            return TweakTextOffset(offset, label.TextAlign);
        }

        private static Font GetFont(LabelControl label)
        {
            return label.Font ?? new PrototypeLabel().Font;
        }

        public override void RenderTarget(LabelControl target, SectionContainer parent, IRenderEngine engine)
        {
            if (target.Size.Width <= 0)
                throw new System.ArgumentException("The width of the control must be greater then 0", "target");
            if (target.Size.Height <= 0)
                throw new System.ArgumentException("The height of the control must be greater then 0", "target");

            var offset = CalculateTextOffset(target);
            using (RenderContext.Current.OffsetBy(offset))
            {
                // Null text is treated as empty. The text is split on word boundaries to fit the
                // control's width and the pieces are joined with CRLF. Below, the size is reduced
                // by the same offset the element was moved by.
                var lines = LabelStringFormatter.SplitOnWordBoundaries(GetText(target), GetFont(target), target.Size.Width).ToArray();
                var text = string.Join("\r\n", lines);
                parent.Text(text)
                    .Id(target.Id)
                    .Location(target.Location)
                    .Size(target.Size)
                    .AdjustSize(offset, AdjustSizeMode.DecreaseSize)
                    .Font(target.Font)
                    .Color(target.ForeColor)
                    .TextStyle.TextAlignment(target.TextAlign)
                    .Attr("display", "block");
            }
        }

        private static string GetText(ScreenArchitect.PrototypeModel.Control control)
        {
            return control.Text ?? "";
        }
    }
}
