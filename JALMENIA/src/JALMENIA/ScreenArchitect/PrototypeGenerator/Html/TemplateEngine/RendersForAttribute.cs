using System;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// Names a type an <see cref="AbstractRenderer"/> renders; instances of subclasses count too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RendersForAttribute : Attribute
    {
        private readonly Type _type;

        public RendersForAttribute(Type type)
        {
            _type = type;
        }

        public bool CanRenderFor(Type type)
        {
            return _type.IsAssignableFrom(type);
        }
    }
}
