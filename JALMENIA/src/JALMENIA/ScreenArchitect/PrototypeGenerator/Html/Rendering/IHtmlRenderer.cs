/*
 * Rendering engine that holds a collection of control renderers and turns a target into HTML,
 * either as a string or written to a TextWriter. Renderers can be registered one at a time, as an
 * array, or from an assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	public interface IHtmlRenderer : IRenderEngine
	{
		ICollection<IControlRenderer> Renderers { get; }

		void RegisterRenderer(IControlRenderer renderer);
		void RegisterRenderers(Assembly assembly);
		void RegisterRenderers(params IControlRenderer[] renderers);
		string Render(object target);

		void RenderToStream(object target, TextWriter writer);
	}
}
