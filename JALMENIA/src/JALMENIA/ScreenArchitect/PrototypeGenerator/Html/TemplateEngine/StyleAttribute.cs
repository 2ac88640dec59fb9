/*
 * Collects CSS property/value pairs for one TagSection and renders them as an inline style string.
 * Setters return this so calls can chain. Each setter maps a System.Drawing value (Font, Color,
 * ContentAlignment) to CSS text through Attr, which overwrites or removes a single property.
 * ToString joins the pairs as name:value separated by "; ", and AdjustSize reads px values back to
 * shift width and height.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Web;
using ScreenArchitect.Generator.Html.Rendering;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    public class StyleAttribute
    {
        private readonly TagSection _tag;
        /// <summary>
        /// Property name to CSS value; setting an existing name replaces its value. The default
        /// comparer is case-sensitive, so "Width" and "width" are separate entries.
        /// </summary>
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();

        public StyleAttribute(TagSection tag)
        {
            if (tag == null)
            {
                throw new System.ArgumentNullException("tag");
            }
            _tag = tag;
        }

        public bool HasAttributes
        {
            get { return _attributes.Count > 0; }
        }

        public TagSection Tag
        {
            get { return _tag; }
        }

        /// <summary>
        /// Creates a WinForms Label on each read and returns its Font, giving the control default
        /// font whenever a null font is passed.
        /// </summary>
        protected Font DefaultFont
        {
            get
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                return label.Font;
            }
        }

        public IDictionary<string, string> Attributes
        {
            get { return _attributes; }
        }

        /// <summary>
        /// A null value removes the property if it is present. If the property is absent, the else
        /// branch runs and stores Convert.ToString(null), which is an empty string.
        /// </summary>
        public StyleAttribute Attr(string name, object value)
        {
            if (value == null && _attributes.ContainsKey(name))
            {
                _attributes.Remove(name);
            }
            else
            {
                _attributes[name] = Convert.ToString(value);
            }

            return this;
        }

        /// <summary>
        /// Example: AttrPx("left", 12) stores "12px".
        /// </summary>
        public StyleAttribute AttrPx(string name, int value)
        {
            return Attr(name, value + "px");
        }

        public StyleAttribute ColorAttr(Color color)
        {
            return Attr("color", color.ToHtmlColor());
        }

        public StyleAttribute FontFamilyAttr(Font font)
        {
            font = font ?? DefaultFont;
            // Produces two quoted names, font.Name and then font.FontFamily.Name, e.g. "Tahoma",
            // "Tahoma" when the two coincide.
            return Attr("font-family", @"""" + font.Name + @""", """ + font.FontFamily.Name + @"""");
        }

        public StyleAttribute FontSizeAttr(float sizeInPoints)
        {
            // The invariant culture keeps the decimal point, so 8.25 gives "8.25pt" even where the
            // locale writes 8,25.
            return Attr("font-size", String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}pt", sizeInPoints));
        }

        public StyleAttribute FontWeightAttr(bool bold)
        {
            return Attr("font-weight", bold ? "bold" : "normal");
        }

        public StyleAttribute FontStyleAttr(bool italic)
        {
            return Attr("font-style", italic ? "italic" : "normal");
        }

        /// <summary>
        /// Sets font-family, font-size, font-weight, font-style and text-decoration in one chain; a
        /// null font uses DefaultFont for all five.
        /// </summary>
        public StyleAttribute Font(Font font)
        {
            font = font ?? DefaultFont;
            return FontFamilyAttr(font).
                   FontSizeAttr(font.SizeInPoints).
                   FontWeightAttr(font.Bold).
                   FontStyleAttr(font.Italic).
                   TextDecorationAttr(font);

        }

        public StyleAttribute TextDecorationAttr(Font font)
        {
            // Underline alone yields "underline " with a trailing space; both flags yield
            // "underline line-through"; neither flag becomes "none" below.
            string textDecoration = (font.Underline ? "underline " : "") +
                                    (font.Strikeout ? "line-through" : "");

            return Attr("text-decoration", string.IsNullOrEmpty(textDecoration) ? "none" : textDecoration);

        }


        public StyleAttribute NoTextDecorations()
        {
            return Attr("text-decoration", "none");
        }

        /// <summary>
        /// Example: width and height render as "width:10px; height:5px" with no trailing separator,
        /// in dictionary enumeration order; with no attributes the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in _attributes)
            {
                if (builder.Length > 0)
                {
                    builder.AppendFormat("; ");
                }
                builder.AppendFormat("{0}:{1}", pair.Key, pair.Value);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Both width and height must already be set in px form, or an exception is thrown and
        /// neither is changed. Example: width 100px and height 40px with vector (10, -5) become
        /// 110px and 35px.
        /// </summary>
        public StyleAttribute AdjustSize(Point vector)
        {
            if (this.Attributes.ContainsKey("width") && this.Attributes.ContainsKey("height"))
            {
                AddToPxAttribute("width", vector.X);
                AddToPxAttribute("height", vector.Y);
            }
            else
            {
               throw new System.Exception("Expected Width & Height Style attributes to be set");
            }
            return this;
        }

        private void AddToPxAttribute(string name, int offset)
        {
            // Strips "px" and parses the rest as an integer, so a value in another unit or a
            // decimal such as 10.5px makes Convert.ToInt32 throw FormatException.
            System.Int32 i = System.Convert.ToInt32(Attributes[name].Replace("px", ""));
            AttrPx(name, i + offset);
        }

        public StyleAttribute AttrFormat(string name, string format, params object[] arguments)
        {
            // string.Format here uses the current culture, unlike FontSizeAttr.
            return Attr(name, string.Format(format, arguments));
        }

        public StyleAttribute BackColorAttr(Color color)
        {
            return Attr("background-color", color.ToHtmlColor());
        }

        /// <summary>
        /// Maps the nine ContentAlignment values to two CSS properties. The first switch picks
        /// vertical-align from the row, with Middle values and anything else falling to middle. The
        /// second picks text-align from the column, with Left values and anything else falling to
        /// left. Example: BottomCenter gives vertical-align:bottom and text-align:center.
        /// </summary>
        public StyleAttribute TextAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    Attr("vertical-align", "top");
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    Attr("vertical-align", "bottom");
                    break;
                default:
                    Attr("vertical-align", "middle");
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    Attr("text-align", "center");
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    Attr("text-align", "right");
                    break;
                default:
                    Attr("text-align", "left");
                    break;
            }
            return this;
        }
    }
}
