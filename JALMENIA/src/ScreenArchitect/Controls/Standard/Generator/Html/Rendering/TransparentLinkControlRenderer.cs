using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using ScreenArchitect.Controls.Standard.Models;

namespace ScreenArchitect.Controls.Standard.Generator.Html.Rendering
{
    /// <summary>
    /// An empty area over the page that navigates to the link when clicked.
    /// </summary>
    public class TransparentLinkControlRenderer : RendererBase<TransparentLinkControl>
    {
        public override void RenderTarget(TransparentLinkControl target, SectionContainer parent, IRenderEngine engine)
        {
            parent.Tag("div").ForControl(target);
        }
    }
}
