using System;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// Base class for renderers that handle targets of exactly one type.
    /// </summary>
    /// <typeparam name="T">The type of data this renderer handles</typeparam>
    public abstract class RendererBase<T> : AbstractRenderer where T : class
    {
        /// <summary>
        /// Renders the typed target into the parent section.
        /// </summary>
        /// <param name="target">The data to render</param>
        /// <param name="parent">The root of the rendering tree</param>
        /// <param name="engine">The engine performing the render</param>
        public abstract void RenderTarget(T target, SectionContainer parent, IRenderEngine engine);

        /// <summary>
        /// Only an exact type match counts. A subclass of T is not accepted here, even though
        /// RendersForAttribute matching in the base class is bypassed.
        /// </summary>
        public override bool CanRender(object target)
        {
            // This dereferences target, so a null target throws here rather than the
            // ArgumentNullException thrown by the base CanRender.
            return typeof(T) == target.GetType();
        }

        /// <summary>
        /// Narrows the untyped call to T and passes it on to RenderTarget.
        /// </summary>
        public override void Render(object target, SectionContainer parent, IRenderEngine engine)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            // A direct cast throws InvalidCastException for the wrong type, so the null check
            // below only sees a null result when target itself is null.
            T typedTarget = (T)target;
            if (typedTarget == null)
                throw new ArgumentException(String.Format("Unable to cast target to type \"{0}\"", typeof(T).FullName));

            RenderTarget(typedTarget, parent, engine);
        }
    }
}
