/*
 * Renders a block of text as an outer div holding an inner div that holds a span. Its fluent
 * setters route each value to the right layer: position, size and id go to the outer div, and
 * font, color and appended text go to the span. The constructor HTML-encodes the text and passes
 * it through StringUtility.ReplaceNewLines with "<br/>". FlushTo writes the outer div, which
 * carries the nested tags.
 */
using System;
using System.Drawing;
using System.IO;
using JALMENIA.Commons;
using System.Web;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    public class TextSection : ISection
    {
        private readonly TagSection _innerDiv;
        private readonly TagSection _innerSpan;
        private readonly TagSection _outerDiv;

        public TextSection(string text)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            _outerDiv = new TagSection("div");
            _innerDiv = _outerDiv.Tag("div");
            // Encoding happens before the newline replacement, so the inserted <br/> tags are not
            // escaped.
            _innerSpan = _innerDiv.Tag("span").Append(StringUtility.ReplaceNewLines(HttpUtility.HtmlEncode(text), "<br/>"));
        }

        /// <summary>
        /// AdjustSize changes width and height in this style, so both must already be present here.
        /// </summary>
        public StyleAttribute DivStyle
        {
            get { return _outerDiv.Style; }
        }

        public StyleAttribute TextStyle
        {
            get { return _innerSpan.Style; }
        }

        public string Text
        {
            get { return _innerSpan.InnerText; }
            set { _innerSpan.InnerText = value; }
        }

        public void FlushTo(TextWriter writer)
        {
            _outerDiv.FlushTo(writer);
        }

        public TextSection Location(Point point)
        {
            _outerDiv.Location(point);
            return this;
        }

        public TextSection Size(Size size)
        {
            _outerDiv.Size(size);
            return this;
        }

        public TextSection Font(Font font)
        {
            _innerSpan.Font(font);
            return this;
        }

        public TextSection Append(string text)
        {
            _innerSpan.Append(text);
            return this;
        }

        public TextSection Color(Color color)
        {
            _innerSpan.Color(color);
            return this;
        }

        /// <summary>
        /// DecreaseSize negates both components, e.g. (10, 4) becomes (-10, -4), before the outer
        /// div's width and height are shifted.
        /// </summary>
        public TextSection AdjustSize(Point vector, AdjustSizeMode sizeMode)
        {
            if (sizeMode == AdjustSizeMode.DecreaseSize)
            {
                vector  = new Point(-1 * vector.X, -1 * vector.Y);
            }
            DivStyle.AdjustSize(vector);
            return this;
        }

        public TextSection AdjustSize(Point vector)
        {
            return AdjustSize(vector, AdjustSizeMode.IncreaseSize);
        }

        public TextSection Id(Guid id)
        {
            this._outerDiv.Id(id);
            return this;
        }
    }
}
