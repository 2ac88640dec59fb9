using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
	/// <summary>
	/// Tells how the writer closes an HTML tag.
	/// </summary>
	public enum TagCloseMethod
	{
		Open, // We don't know if we want to close this tag yet.
		SelfClose, // We want an HTML short-cut close. <TAG/>
		Unbalanced // We want a separate close. <TAG></TAG>
	}

	/// <summary>
	/// Direction in which a size is adjusted.
	/// </summary>
	public enum AdjustSizeMode
	{
		IncreaseSize,
		DecreaseSize
	}

	/// <summary>
	/// A buffered block of output, written out by FlushTo.
	/// </summary>
	public interface ISection
	{
		void FlushTo(TextWriter writer);
	}

	/// <summary>
	/// Enforces a class to be able to render the specified target from a collection of
	/// <see cref="IControlRenderer[]"/>.
	/// </summary>
	public interface IControlRenderer
	{
		bool CanRender(object target);
		void Render(object target, SectionContainer parent, IRenderEngine engine);
	}

	/// <summary>
	/// Renders a target, or each item of a collection, into the parent section.
	/// </summary>
	public interface IRenderEngine
	{
		void Render(object target, SectionContainer parent);
		void RenderCollection(IEnumerable targets, SectionContainer parent);
	}
}
