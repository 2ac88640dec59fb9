/*
 * Renders a list box as a multiple-selection HTML select sized to the control. Its items are
 * listed with null passed as the selected item, and then the form-control attributes are applied.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class ListBoxControlRenderer : RendererBase<ListBoxControl>
    {
        public override void RenderTarget(ListBoxControl target, SectionContainer parent, IRenderEngine engine)
        {
            parent.Select()
                .AllowMultiple(true)
                .WithSize(target.Size)
                .Options(target.Items, null)
                .ForFormControl(target);
        }
    }
}
