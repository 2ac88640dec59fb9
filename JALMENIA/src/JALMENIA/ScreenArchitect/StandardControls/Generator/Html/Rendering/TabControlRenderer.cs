/*
 * Turns a tab control model into HTML. It writes and registers the tab pane script and styles,
 * then emits a div for each tab page with an h2 header. Each page's children are rendered through
 * the engine, and one setup script is appended after the content.
 */
using System.Drawing;
using System.IO;
using System.Text;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect;
using ScreenArchitect.Properties;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
	public class TabControlRenderer : RendererBase<TabControl>
	{
		/// <summary>
		/// Nesting depth of tab sets, kept under "TabSetLevel" in the current render context's
		/// property bag so nested renderers share it; a missing entry is seeded with 0.
		/// </summary>
		public int Level
		{
			get
			{
				object value;
				if (RenderContext.Current.PropertyBag.TryGetValue("TabSetLevel", out value))
				{
					return (int) value;
				}
				RenderContext.Current.PropertyBag["TabSetLevel"] = 0;
				return 0;
			}
			set { RenderContext.Current.PropertyBag["TabSetLevel"] = value; }
		}

		private const string TabClass = "tab";
		private const string TabPageClass = "tab-page";
		private const string TabSetClass = "tab-pane";

		/// <summary>
		/// Returns a factory, so the resource is looked up only when the factory is invoked; it
		/// throws if the resource is missing or empty, and otherwise yields its UTF-8 bytes.
		/// </summary>
		private static Func<Stream> GetResource(string resourceName)
		{
			return () =>
			       	{
						string content = Resources.ResourceManager.GetString(resourceName, Resources.Culture);
				        if (string.IsNullOrEmpty(content))
				            throw new System.Exception("Resource \"" + resourceName + "\" is null or empty");
				        byte[] buffer = Encoding.UTF8.GetBytes(content);
				        return new MemoryStream(buffer);
			       	};
		}


		private void WriteResources()
		{
			RenderContext.Current.WriteFile(@"js/tabpane.js", GetResource("tabpane.js"));
			RenderContext.Current.WriteFile(@"css/tab.winclassic.css", GetResource("tab_winclassic.css"));
			RenderContext.Current.WriteFile(@"css/tab.css", GetResource("tab.css"));
		}

		private void RegisterScripts()
		{
			RenderContext.Current
				.RegisterScript("js/tabpane.js")
				.RegisterStylesheet("css/tab.winclassic.css");
		}

		/// <summary>
		/// A property bag flag limits the setupAllTabs call to one per render context, however many
		/// tab controls are rendered.
		/// </summary>
		private void RenderSetupTabsScript()
		{
			if (!RenderContext.Current.PropertyBag.ContainsKey("RenderedSetupAllTabsScript"))
			{
				RenderContext.Current.Captured("after_content").Raw(@"<script type=""text/javascript"">
//<![CDATA[

setupAllTabs();

//]]>
</script>");
				RenderContext.Current.PropertyBag.Add("RenderedSetupAllTabsScript", true);
			}
		}

		public override void RenderTarget(TabControl target, SectionContainer parent, IRenderEngine engine)
		{
			EnsureRenderContext("RenderTarget");
			WriteResources();
			RegisterScripts();
			RenderTabSet(parent, target, engine);
			RenderSetupTabsScript();
		}

		private void RenderTabSet(SectionContainer parent, TabControl target, IRenderEngine engine)
		{
			try
			{
				// Raised before the children render and restored in finally even when rendering
				// fails, so a nested tab control sees one level more.
				Level++;
				using (TagSection div = parent.Tag("div"))
				{
					div.ForControl(target);
					div.Attr("class", TabSetClass);
					foreach (TabPage page in target.Controls.SortByZOrder())
					{
						RenderTabPage(div, target, page, engine);
					}
				}
			}
			finally
			{
				Level--;
			}
		}

		private void RenderTabPage(TagSection div, TabControl target, TabPage page, IRenderEngine engine)
		{
			using (TagSection content = div.Tag("div"))
			{
				content.BackColor(page.BackColor);
				// Within this offset a page is sized to the control width minus 4 and its own
				// height plus 1, so a 300 wide control with a 200 high page gives 296 by 201.
				using(RenderContext.Current.OffsetBy(new Point(-4, -1)))
				{
					content.ForControl(page)
						.Size(new Size(target.Size.Width - 4, page.Size.Height + 1));
					content.Attr("class", TabPageClass);

					using (TagSection header = content.Tag("h2"))
					{
						header.Attr("class", TabClass).Append(page.Text);
						// Headers of nested sets move right 2 pixels for each level past the
						// first, so level 3 gets left 4px.
						if(Level > 1)
							header.Style.AttrPx("left", (Level-1)*2);
					}

					using(RenderContext.Current.Group(page.Id))
					using (TagSection inner = content.Tag("div"))
					using(RenderContext.Current.OffsetBy(new Point(6, 1)))
						engine.RenderCollection(page.Controls, inner);
				}
			}
		}
	}
}
