/*
 * Holds the child sections of a page or element and writes them out in the order they were added;
 * a TagSection is itself a container, so flushing one walks its whole subtree.
 */
using System.Collections.Generic;
using System.IO;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// An ordered list of sections; each builder method adds a new section at the end and returns it.
    /// </summary>
    public abstract class SectionContainer
    {
        private readonly List<ISection> _sections = new List<ISection>();

        protected List<ISection> Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// Generic so the caller gets back the concrete type it passed in, which lets Tag, Input,
        /// Select and the others return their own section type for further fluent calls.
        /// </summary>
        public T Add<T>(T section) where T : ISection
        {
            _sections.Add(section);
            return section;
        }

        public TagSection Tag(string tag)
        {
            return Add(new TagSection(tag));
        }

        public InputSection Input(string type)
        {
            return Add(new InputSection(type));
        }

        public SelectSection Select()
        {
            return Add(new SelectSection());
        }

        public ImageSection Image()
        {
            return Add(new ImageSection());
        }

        public TextSection Text(string text)
        {
            return Add(new TextSection(text));
        }

        /// <summary>
        /// Writes the sections back to back with nothing between them; an empty container writes
        /// nothing.
        /// </summary>
        public void FlushSectionsTo(TextWriter writer)
        {
            foreach (ISection section in _sections)
            {
                section.FlushTo(writer);
            }
        }
    }
}
