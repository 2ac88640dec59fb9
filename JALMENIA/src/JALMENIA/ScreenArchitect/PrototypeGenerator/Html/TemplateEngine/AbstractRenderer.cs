using System;
using System.Collections.Generic;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// A convenience class for creating template engine renders.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The template engine framework supports two types of renders:
    /// some that are specialized to render data of a specific type,
    /// and others that render any type of data. When using the latter
    /// form there is no need to inherit from AbstractRenderer. But 
    /// otherwise, you can subclass this class to easily create an 
    /// IControlRenderer which is capable of using the RendersForAttribute.
    /// </para>
    /// <para>
    /// Note that all IControlRenderer classes will be instantiated and 
    /// added to the set of available renderers for all rendering. This 
    /// means that you cannot create a base rendering class to place 
    /// common functionality for multiple renderers, and this class does 
    /// not check if it is the abstract base class. In other words, if you
    /// subclass this class and don't override the <see cref="Render"/> method,
    /// an exception will be thrown when a match is found. Therefore, be 
    /// sure to include RendersForAttribute with the type it is capable of
    /// rendering.
    /// </para>
    /// </remarks>
    public abstract class AbstractRenderer : IControlRenderer
    {
        /// <summary>
        /// Filled once from this type's RendersForAttribute attributes on first use and reused for
        /// every later check.
        /// </summary>
        private List<RendersForAttribute> _targets;

        /// <summary>
        /// Renders the target data into a stream that has been bound
        /// to the controls.
        /// </summary>
        /// <param name="target">The data to render</param>
        /// <param name="parent">The root of the rendering tree</param>
        /// <param name="engine">The engine performing the render</param>
        public abstract void Render(Object target, SectionContainer parent, IRenderEngine engine);

        /// <summary>
        /// Tests the type of the target object against the RendersForAttribute to enable 
        /// rendering to take place.
        /// </summary>
        /// <param name="target">The data to be rendered</param>
        /// <returns><c>true</c> if the object is to be rendered; otherwise <c>false</c>.</returns>
        public virtual Boolean CanRender(Object target)
        {
            // A null target cannot be matched against a type, so it is rejected up front.
            if (target == null)
                throw new ArgumentNullException("target");

            // Must run before IsOfTargetType, which reads _targets without a null check.
            FindTargets();

            // True if any one attribute accepts the runtime type. With no attributes the list is
            // empty and this is always false.
            return IsOfTargetType(target);
        }

        /// <summary>
        /// Compares the passed in target againt the types this renderer can handle.
        /// </summary>
        /// <param name="target">The object to compare</param>
        /// <returns><c>true</c> if this instance can be rendered by this renderer.</returns>
        protected bool IsOfTargetType(object target)
        {
            // The runtime type is used, not the declared type, so a subclass instance is judged by
            // its own type.
            Type targetType = target.GetType();

            foreach (RendersForAttribute attribute in _targets)
            {
                if (attribute.CanRenderFor(targetType))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the list of target class that this renderer can handle.
        /// </summary>
        protected void FindTargets()
        {
            // Runs only once per instance. Attributes added to the type later are not picked up.
            if (_targets == null)
            {
                _targets = new List<RendersForAttribute>();

                // Passing true also collects attributes declared on base classes.
                object[] attributes = GetType().GetCustomAttributes(typeof(RendersForAttribute), true);

                if (attributes != null)
                {
                    foreach (RendersForAttribute attribute in attributes)
                    {
                        _targets.Add(attribute);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that the current thread has an associated context. This method 
        /// should be used wherever a renderer requires this.
        /// </summary>
        /// <param name="operation">A string describing the process using the context</param>
        protected void EnsureRenderContext(string operation)
        {
            // Renderers that read RenderContext.Current must call this first so that a missing
            // context fails with a readable message.
            if (RenderContext.Current == null)
                throw new Exception("You must be within the scope of a RenderContext to use the \"" + operation + "\" operation . Try wrapping your template code within a using (RenderContext context = new RenderContext()) { ... }");
        }
    }
}
