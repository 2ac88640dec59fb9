/*
 * Collects text from chained Raw calls and writes it unencoded when flushed; TagSection.Append and
 * RenderContext.Captured create these sections.
 */
using System.IO;
using System.Text;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// Text written out as it is, without encoding.
    /// </summary>
    public class RawSection : ISection
    {
        private readonly StringBuilder _text = new StringBuilder();

        public RawSection Raw(string text)
        {
            _text.Append(text);
            return this;
        }

        public virtual void FlushTo(TextWriter writer)
        {
            // The buffer is never cleared, so each flush writes everything appended so far again.
            writer.Write(_text.ToString());
        }
    }
}
