using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// The state of rendering one page, reachable by the renderers through Current on the thread
    /// that created it, until it is disposed: where files go, how links resolve, the offset and
    /// radio group in force, the scripts and stylesheets the page needs and named captures.
    /// </summary>
    public class RenderContext : IDisposable
    {
        [ThreadStatic]
        private static RenderContext _current;

        private readonly RenderContext _previous;
        private readonly IContentStore _contentStore;
        private readonly IInteractionService _interactionService;
        private readonly Dictionary<string, object> _propertyBag = new Dictionary<string, object>();
        private readonly Dictionary<string, RawSection> _captures = new Dictionary<string, RawSection>();
        private readonly List<string> _scripts = new List<string>();
        private readonly List<string> _stylesheets = new List<string>();
        private Point _offset;
        private string _groupName;

        public RenderContext(IContentStore contentStore, IInteractionService interactionService)
        {
            _contentStore = contentStore;
            _interactionService = interactionService;
            _previous = _current;
            _current = this;
        }

        public static RenderContext Current
        {
            get { return _current; }
        }

        public IContentStore ContentStore
        {
            get { return _contentStore; }
        }

        public IInteractionService InteractionService
        {
            get { return _interactionService; }
        }

        /// <summary>
        /// Values renderers share while this page is rendered.
        /// </summary>
        public IDictionary<string, object> PropertyBag
        {
            get { return _propertyBag; }
        }

        public Point Offset
        {
            get { return _offset; }
        }

        /// <summary>
        /// The name radio buttons of the innermost group share.
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
        }

        public IList<string> Scripts
        {
            get { return _scripts.AsReadOnly(); }
        }

        public IList<string> Stylesheets
        {
            get { return _stylesheets.AsReadOnly(); }
        }

        /// <summary>
        /// Adds to the offset until the result is disposed.
        /// </summary>
        public IDisposable OffsetBy(Point offset)
        {
            Point previous = _offset;
            _offset.Offset(offset);
            return new DisposableAction(() => _offset = previous);
        }

        /// <summary>
        /// Starts a radio group named after the id, ended when the result is disposed.
        /// </summary>
        public IDisposable Group(Guid id)
        {
            string previous = _groupName;
            _groupName = "g" + id.ToString("N");
            return new DisposableAction(() => _groupName = previous);
        }

        /// <summary>
        /// Writes the stream that open gives to the content store under the relative path.
        /// </summary>
        public void WriteFile(string path, JALMENIA.Commons.Func<Stream> open)
        {
            using (Stream source = open())
            using (Stream target = _contentStore.CreateNewFileStream(path))
            {
                source.CopyTo(target);
            }
        }

        public RenderContext RegisterScript(string path)
        {
            if (!_scripts.Contains(path))
            {
                _scripts.Add(path);
            }
            return this;
        }

        public RenderContext RegisterStylesheet(string path)
        {
            if (!_stylesheets.Contains(path))
            {
                _stylesheets.Add(path);
            }
            return this;
        }

        /// <summary>
        /// The raw section of this name, made on first use; the page writes "after_content" after
        /// the body content.
        /// </summary>
        public RawSection Captured(string name)
        {
            RawSection section;
            if (!_captures.TryGetValue(name, out section))
            {
                section = new RawSection();
                _captures.Add(name, section);
            }
            return section;
        }

        public void Dispose()
        {
            _current = _previous;
        }
    }
}
