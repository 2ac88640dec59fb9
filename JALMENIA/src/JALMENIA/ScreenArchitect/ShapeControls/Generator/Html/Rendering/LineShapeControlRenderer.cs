/*
 * Emits a line shape as a positioned, sized div whose only visible part is one solid border; no
 * image or link is produced.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using ScreenArchitect.Generator.Html.Rendering;

namespace JALMENIA.ScreenArchitect.ShapeControls.Generator.Html.Rendering
{
	public class LineShapeControlRenderer : RendererBase<LineShapeControl>
	{
		public override void RenderTarget(LineShapeControl target, SectionContainer parent, IRenderEngine engine)
		{
		    // Any orientation other than Horizontal uses the left border. For example, a
		    // horizontal line with LineWidth 3 sets border-top to "solid 3px" followed by the HTML
		    // form of ForeColor.
		    string attribute = target.Orientation == LineOrientation.Horizontal ? "border-top" : "border-left";
            parent.Tag("div")
                .Id(target.Id)
                .Location(target.Location)
                .Size(target.Size)
                .Style.AttrFormat(attribute, "solid {0}px {1}", target.LineWidth, ColorUtils.ToHtmlColor(target.ForeColor));
		}
	}
}
