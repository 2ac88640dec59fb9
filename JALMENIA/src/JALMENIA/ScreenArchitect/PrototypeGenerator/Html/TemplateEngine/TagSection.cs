using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// An HTML element with attributes, an inline style and child sections. The fluent methods
    /// return the section itself. Locations are absolute pixels moved by the current RenderContext's
    /// offset; links are resolved through its interaction service. Dispose only ends a using block.
    /// </summary>
    public class TagSection : SectionContainer, ISection, IDisposable
    {
        private static readonly ICollection<string> VoidTags = new[] { "input", "img", "meta", "link", "br" };

        private readonly string _tag;
        private readonly StyleAttribute _style;
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();

        public TagSection(string tag)
        {
            _tag = tag;
            _style = new StyleAttribute(this);
        }

        public StyleAttribute Style
        {
            get { return _style; }
        }

        public IDictionary<string, string> Attributes
        {
            get { return _attributes; }
        }

        /// <summary>
        /// The content as written out; setting it replaces the children with the given raw text.
        /// </summary>
        public string InnerText
        {
            get
            {
                using (StringWriter writer = new StringWriter())
                {
                    FlushSectionsTo(writer);
                    return writer.ToString();
                }
            }
            set
            {
                Sections.Clear();
                Append(value);
            }
        }

        public TagSection Attr(string name, object value)
        {
            _attributes[name] = Convert.ToString(value);
            return this;
        }

        public TagSection IfAttr(bool condition, string name, object value)
        {
            return condition ? Attr(name, value) : this;
        }

        public TagSection Id(Guid id)
        {
            return Attr("id", "c" + id.ToString("N"));
        }

        public TagSection Location(Point location)
        {
            Point offset = RenderContext.Current == null ? Point.Empty : RenderContext.Current.Offset;
            _style.Attr("position", "absolute")
                .AttrPx("left", location.X + offset.X)
                .AttrPx("top", location.Y + offset.Y);
            return this;
        }

        public TagSection Size(Size size)
        {
            _style.AttrPx("width", size.Width).AttrPx("height", size.Height);
            return this;
        }

        public TagSection Font(Font font)
        {
            _style.Font(font);
            return this;
        }

        public TagSection Color(Color color)
        {
            _style.ColorAttr(color);
            return this;
        }

        public TagSection BackColor(Color color)
        {
            _style.BackColorAttr(color);
            return this;
        }

        /// <summary>
        /// DecreaseSize takes the vector off the width and height instead of adding it.
        /// </summary>
        public TagSection AdjustSize(Point vector, AdjustSizeMode sizeMode)
        {
            if (sizeMode == AdjustSizeMode.DecreaseSize)
            {
                vector = new Point(-vector.X, -vector.Y);
            }
            _style.AdjustSize(vector);
            return this;
        }

        /// <summary>
        /// Id, location and size of the control; a linkable control with a link also navigates
        /// there when clicked, unless navigation is None.
        /// </summary>
        public TagSection ForControl(Control control, NavigationBehavior navigation = NavigationBehavior.OnClick)
        {
            Id(control.Id).Location(control.Location).Size(control.Size);
            ILinkable linkable = control as ILinkable;
            if (navigation == NavigationBehavior.OnClick && linkable != null && linkable.Link != null && !linkable.Link.IsEmpty)
            {
                OnClick(linkable.Link.Url);
            }
            return this;
        }

        /// <summary>
        /// As ForControl, plus the control's name, disabled state and the default font.
        /// </summary>
        public TagSection ForFormControl(Control control)
        {
            return ForControl(control)
                .Attr("name", control.Name)
                .IfAttr(!control.Enabled, "disabled", "disabled")
                .Font(null);
        }

        /// <summary>
        /// Adds the text as it is, without encoding.
        /// </summary>
        public TagSection Append(string text)
        {
            Add(new RawSection().Raw(text));
            return this;
        }

        /// <summary>
        /// Adds the text HTML-encoded, with its line breaks as &lt;br/&gt;.
        /// </summary>
        public TagSection AppendLiteral(string text)
        {
            return Append(StringUtility.ReplaceNewLines(HttpUtility.HtmlEncode(text), "<br/>"));
        }

        public TagSection Href(string url)
        {
            return Attr("href", ResolveUrl(url));
        }

        public TagSection OnClick(string url)
        {
            return Attr("onclick", "window.location.href='" + HttpUtility.JavaScriptStringEncode(ResolveUrl(url)) + "';");
        }

        protected static string ResolveUrl(string url)
        {
            return RenderContext.Current.InteractionService.ResolveUrl(url);
        }

        public virtual void FlushTo(TextWriter writer)
        {
            writer.Write("<" + _tag);
            foreach (KeyValuePair<string, string> attribute in _attributes)
            {
                writer.Write(" {0}=\"{1}\"", attribute.Key, HttpUtility.HtmlAttributeEncode(attribute.Value));
            }
            if (_style.HasAttributes)
            {
                writer.Write(" style=\"{0}\"", HttpUtility.HtmlAttributeEncode(_style.ToString()));
            }
            if (VoidTags.Contains(_tag))
            {
                writer.Write(" />");
                return;
            }
            writer.Write(">");
            FlushSectionsTo(writer);
            writer.Write("</" + _tag + ">");
        }

        public void Dispose()
        {
        }
    }
}
