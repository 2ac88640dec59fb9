/*
 * Renders a radio button as an HTML radio input nudged 5px left and 2px down with its size
 * removed, plus a label block shifted 19px right and 5px down. The input's name comes from the
 * render context's current group name, so radios that share that name form one exclusive choice in
 * the browser. The label's for attribute reads the input's id, so the input must be built first.
 */
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class RadioButtonControlRenderer : RendererBase<RadioButtonControl>
    {
        public override void RenderTarget(RadioButtonControl target, SectionContainer parent, IRenderEngine engine)
        {
            InputSection radiobox;
            using (RenderContext.Current.OffsetBy(new Point(-5, 2)))
            {
                radiobox = parent.Input("radio");
                radiobox.Value(target.Text).ForFormControl(target).RemoveSize()
                    .Attr("name", RenderContext.Current.GroupName)
                    .Checked(target.Checked);
            }

            var offset = new Point(19, 5);
            using (RenderContext.Current.OffsetBy(offset))
            {
                parent.Tag("div").ForControl(target).AdjustSize(offset, AdjustSizeMode.DecreaseSize)
                    .Tag("div")
                    .Tag("label").IfAttr((!target.Enabled), "disabled", "true")
                        .Attr("for", radiobox.Attributes["id"])
                        .AppendLiteral(target.Text);
            }
        }
    }
}
