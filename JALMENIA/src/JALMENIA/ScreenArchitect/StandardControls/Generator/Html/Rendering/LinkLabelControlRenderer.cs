/*
 * Renders a link label as nested div, div and span elements positioned for the control, holding an
 * anchor to the control's link URL. The anchor text is wrapped in advance to the control's width.
 * The text's aligned position inside the control is measured with the control's font, or a default
 * prototype link-label font, and the element is shifted by that offset plus a small horizontal
 * tweak. The outer div is set up with NavigationBehavior.None.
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
    public class LinkLabelControlRenderer : RendererBase<LinkLabelControl>
    {
        public override void RenderTarget(LinkLabelControl target, SectionContainer parent, IRenderEngine engine)
        {
            // A zero or negative width or height throws before anything is measured or emitted.
            if (target.Size.Width <= 0)
                throw new System.ArgumentException("The width of the control must be greater then 0", "target");
            if (target.Size.Height <= 0)
                throw new System.ArgumentException("The height of the control must be greater then 0", "target");

            var offset = CalculateTextOffset(target);

            // The variable named div holds the last element of the chain, the span. The block
            // display, the alignment and the anchor are all applied to that span.
            using (RenderContext.Current.OffsetBy(offset))
            using (var div = parent.Tag("div").ForControl(target, NavigationBehavior.None).AdjustSize(offset, AdjustSizeMode.DecreaseSize).Tag("div").Tag("span"))
            {
                // Null text becomes empty, is split on word boundaries to fit the width and is
                // joined with CRLF.
                var lines = LabelStringFormatter.SplitOnWordBoundaries(GetText(target), GetFont(target), target.Size.Width).ToArray();
                var text = string.Join("\r\n", lines);
                div.Style.Attr("display", "block")
                    .TextAlignment(target.TextAlign);
                div.Tag("a")
                   .Font(target.Font)
                   .Color(target.ForeColor)
                   .Href(target.Link.Url)
                   .AppendLiteral(text);
            }
        }

        private Font GetFont(LinkLabelControl control)
        {
            return control.Font ?? new PrototypeLinkLabel().Font;
        }

        private string GetText(LinkLabelControl control)
        {
            return control.Text ?? "";
        }

        /// <summary>
        /// Shifts x by 3px for Near and 2px for Far, and returns Center unchanged. For example,
        /// (10,4) stays (10,4) when centred and becomes (13,4) when near.
        /// </summary>
        private static Point TweakTextOffset(Point point, ContentAlignment alignment)
        {
            var aligned = alignment.TranslateAlignment();
            switch (aligned)
            {
                case StringAlignment.Near:
                    point.Offset(3, 0);
                    break;
                case StringAlignment.Far:
                    point.Offset(2, 0);
                    break;
            }
            return point;
        }

        private Point CalculateTextOffset(LinkLabelControl label)
        {
            var textSize = TextRenderer.MeasureText(label.Text, GetFont(label), label.Size, label.TextAlign.GetFlagsForAlignment());
            var offset = ContentAlignmentUtils.CalculateOffset(label.Size, textSize, label.TextAlign);
            return TweakTextOffset(offset, label.TextAlign);
        }
    }
}
