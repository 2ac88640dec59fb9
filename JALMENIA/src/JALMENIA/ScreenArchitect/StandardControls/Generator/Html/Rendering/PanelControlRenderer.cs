/*
 * Renders a panel as a positioned div inside a render-context group keyed by the control's id, and
 * renders its child controls into that div. A background color is written only when it differs
 * from both the system control color and transparent, so a panel with the default color emits
 * none.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class PanelControlRenderer : RendererBase<PanelControl>
    {
        public override void RenderTarget(PanelControl target, SectionContainer parent, IRenderEngine engine)
        {
            EnsureRenderContext("RenderTarget");

            using (RenderContext.Current.Group(target.Id))
            using (var div = parent.Tag("div"))
            {
                div.ForControl(target);

                if (target.BackColor != System.Drawing.SystemColors.Control &&
                    target.BackColor != System.Drawing.Color.Transparent)
                {
                    div.BackColor(target.BackColor);
                }

                engine.RenderCollection(target.Controls, div);
            }
        }
    }
}
