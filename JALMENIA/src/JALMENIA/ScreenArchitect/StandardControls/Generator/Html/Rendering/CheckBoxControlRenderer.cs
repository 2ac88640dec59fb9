/*
 * Renders a checkbox as two separately positioned pieces: an HTML checkbox input nudged 4px left
 * and 2px down with its size removed, and a label block shifted 19px right and 4px down. The input
 * is built first because the label's for attribute reads the input's id attribute, which ties
 * clicks on the text to the box.
 */
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class CheckBoxControlRenderer : RendererBase<CheckBoxControl>
    {
        public override void RenderTarget(CheckBoxControl target, SectionContainer parent, IRenderEngine engine)
        {
            InputSection checkbox;
            using (RenderContext.Current.OffsetBy(new Point(-4, 2)))
            {
                checkbox = parent.Input("checkbox");
                checkbox.Value(target.Text).ForFormControl(target).RemoveSize().Checked(target.Checked);
            }

            var offset = new Point(19, 4);
            using (RenderContext.Current.OffsetBy(offset))
            {
                // The label block is shrunk by the same offset it was moved by, and its label gets
                // disabled="true" when the control is disabled.
                parent.Tag("div").ForControl(target).AdjustSize(offset, AdjustSizeMode.DecreaseSize)
                    .Tag("div")
                    .Tag("label").IfAttr(!target.Enabled, "disabled", "true")
                        .Attr("for", checkbox.Attributes["id"])
                        .AppendLiteral(target.Text);
            }
        }
    }
}
