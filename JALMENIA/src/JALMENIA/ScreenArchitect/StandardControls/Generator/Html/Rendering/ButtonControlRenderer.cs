/*
 * Renders a button control as an HTML submit input whose value is the control's text, then applies
 * the form-control attributes through ForFormControl.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class ButtonControlRenderer : RendererBase<ButtonControl>
    {
        public override void RenderTarget(ButtonControl target, SectionContainer parent, IRenderEngine engine)
        {
            parent.Input("submit").Value(target.Text).ForFormControl(target);
        }
    }
}
