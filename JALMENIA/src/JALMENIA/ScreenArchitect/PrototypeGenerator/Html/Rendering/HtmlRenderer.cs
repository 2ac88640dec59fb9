using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// Renders with the first registered renderer that can render the target; targets no renderer
	/// takes are left out. A Screen renders as a whole page (<see cref="ScreenRenderer"/>). The
	/// plugins register their control renderers into the container's instance.
	/// </summary>
	public class HtmlRenderer : IHtmlRenderer
	{
		private readonly List<IControlRenderer> _renderers = new List<IControlRenderer>();

		public HtmlRenderer()
		{
			RegisterRenderer(new ScreenRenderer());
		}

		public ICollection<IControlRenderer> Renderers
		{
			get { return _renderers; }
		}

		public void RegisterRenderer(IControlRenderer renderer)
		{
			_renderers.Add(renderer);
		}

		/// <summary>
		/// Registers a new instance of every concrete renderer in the assembly that has a
		/// parameterless constructor.
		/// </summary>
		public void RegisterRenderers(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (typeof(IControlRenderer).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
				    && type.GetConstructor(Type.EmptyTypes) != null)
				{
					RegisterRenderer((IControlRenderer) Activator.CreateInstance(type));
				}
			}
		}

		public void RegisterRenderers(params IControlRenderer[] renderers)
		{
			_renderers.AddRange(renderers);
		}

		public void Render(object target, SectionContainer parent)
		{
			IControlRenderer renderer = _renderers.FirstOrDefault(r => r.CanRender(target));
			if (renderer != null)
			{
				renderer.Render(target, parent, this);
			}
		}

		/// <summary>
		/// Back to front: the highest ZOrder first, as ZOrder 0 is the front-most control; targets
		/// that are no controls count as int.MaxValue. Equal ones keep their order.
		/// </summary>
		public void RenderCollection(IEnumerable targets, SectionContainer parent)
		{
			foreach (object target in targets.Cast<object>().OrderByDescending(t => t is Control ? ((Control) t).ZOrder : int.MaxValue))
			{
				Render(target, parent);
			}
		}

		public string Render(object target)
		{
			using (StringWriter writer = new StringWriter())
			{
				RenderToStream(target, writer);
				return writer.ToString();
			}
		}

		public void RenderToStream(object target, TextWriter writer)
		{
			Template template = new Template();
			Render(target, template);
			template.WriteTo(writer);
		}
	}
}
