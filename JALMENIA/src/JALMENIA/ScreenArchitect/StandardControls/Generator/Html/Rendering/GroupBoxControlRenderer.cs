/*
 * Renders a group box as a positioned div wrapping a fieldset whose legend shows the control's
 * text, then renders the child controls into that fieldset. Everything is emitted inside a
 * render-context group keyed by the control's id, so the children are rendered while that group is
 * open.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class GroupBoxControlRenderer : RendererBase<GroupBoxControl>
    {
        public override void RenderTarget(GroupBoxControl target, SectionContainer parent, IRenderEngine engine)
        {
            // Checked first because the group scope below reads RenderContext.Current.
            EnsureRenderContext("RenderTarget");

            using (RenderContext.Current.Group(target.Id))
            using (var div = parent.Tag("div"))
            {
                div.ForControl(target);
                using (var fieldset = div.Tag("fieldset"))
                {
                    // The fieldset is 2px smaller than the control in each direction, so 200x100
                    // becomes 198x98, and it has zero padding and margin.
                    fieldset.Style.AttrPx("width", target.Size.Width - 2)
                        .AttrPx("height", target.Size.Height - 2)
                        .AttrPx("padding", 0)
                        .AttrPx("margin", 0);

                    fieldset.Tag("legend").Append(target.Text);

                    engine.RenderCollection(target.Controls, fieldset);
                }
            }
        }
    }
}
