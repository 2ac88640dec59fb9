using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// The page of a screen: its name as title, the scripts and stylesheets the controls registered,
	/// a body in the default font with a div of the screen's size and back colour holding the
	/// controls (one radio group), then the "after_content" capture.
	/// </summary>
	public class ScreenRenderer : RendererBase<Screen>
	{
		public override void RenderTarget(Screen target, SectionContainer parent, IRenderEngine engine)
		{
			EnsureRenderContext("RenderTarget");
			RenderContext context = RenderContext.Current;

			parent.Add(new RawSection().Raw("<!DOCTYPE html>\r\n"));
			using (TagSection html = parent.Tag("html"))
			{
				TagSection head = html.Tag("head");
				head.Tag("meta").Attr("charset", "utf-8");
				head.Tag("title").AppendLiteral(target.Name);
				head.Tag("style").Append("* { box-sizing: border-box; } body { margin: 0; }");

				using (TagSection body = html.Tag("body").Font(null))
				{
					using (context.Group(target.Id))
					using (TagSection screen = body.Tag("div"))
					{
						screen.Id(target.Id).Size(target.Size).BackColor(target.BackColor)
							.Style.Attr("position", "relative").Attr("overflow", "hidden");
						engine.RenderCollection(target.Controls, screen);
					}
					body.Add(context.Captured("after_content"));
				}

				foreach (string stylesheet in context.Stylesheets)
				{
					head.Tag("link").Attr("rel", "stylesheet").Attr("type", "text/css").Attr("href", stylesheet);
				}
				foreach (string script in context.Scripts)
				{
					head.Tag("script").Attr("type", "text/javascript").Attr("src", script);
				}
			}
		}
	}
}
