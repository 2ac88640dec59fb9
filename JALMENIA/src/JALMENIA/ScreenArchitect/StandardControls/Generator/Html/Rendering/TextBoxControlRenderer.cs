/*
 * Renders a text box model as an HTML form field. A multiline box becomes a textarea holding the
 * text as its content; any other box becomes a text input carrying the text in its value
 * attribute.
 */
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
	public class TextBoxControlRenderer : RendererBase<TextBoxControl>
	{
		public override void RenderTarget(TextBoxControl target, SectionContainer parent, IRenderEngine engine)
		{
			// The textarea path returns early, so the single-line input is built only when
			// IsMultiline is false.
			if(target.IsMultiline)
			{
				RenderTextArea(target, parent, engine);
				return;
			}
			RenderTextBox(target, parent, engine);
		}

		private void RenderTextArea(TextBoxControl target, SectionContainer parent, IRenderEngine engine)
		{
			parent.Tag("textarea").ForFormControl(target).Append(target.Text);
		}

		private void RenderTextBox(TextBoxControl target, SectionContainer parent, IRenderEngine engine)
		{
			parent.Input("text")
				.Value(target.Text)
				.ForFormControl(target);
		}
	}
}
