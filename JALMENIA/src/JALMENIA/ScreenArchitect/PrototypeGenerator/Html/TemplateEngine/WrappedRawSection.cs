/*
 * A RawSection whose content is written between a fixed start string and a fixed end string.
 */
using System.IO;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    public class WrappedRawSection : RawSection
    {
        private readonly string _start;
        private readonly string _end;

        public WrappedRawSection(string start, string end)
        {
            _start = start;
            _end = end;
        }

        /// <summary>
        /// The start and end strings are written around whatever the base writes, even when that is
        /// nothing.
        /// </summary>
        public override void FlushTo(TextWriter writer)
        {
            writer.Write(_start);
            base.FlushTo(writer);
            writer.Write(_end);
        }
    }
}
