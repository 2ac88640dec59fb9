/*
 * Renders a combo box as an HTML select, passing the control's items and its selected item to
 * Options before applying the form-control attributes.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class ComboBoxControlRenderer : RendererBase<ComboBoxControl>
    {
        public override void RenderTarget(ComboBoxControl target, SectionContainer parent, IRenderEngine engine)
        {
            parent.Select().Options(target.Items, target.SelectedItem).ForFormControl(target);
        }
    }
}
