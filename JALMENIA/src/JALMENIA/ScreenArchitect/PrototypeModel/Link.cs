using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// A navigation target: another screen or a URL. Only Url is persisted, so a screen link is
    /// written into it as "screen:" + the screen's Id + ":" + the screen's name, and Link(string)
    /// reads that back.
    /// </summary>
    [Serializable]
    public class Link : ICloneable
    {
        private const string ScreenPrefix = "screen:";
        private string _url = "";

        public Link()
        {
        }

        /// <summary>
        /// Throws NullReferenceException for null; the grid and tree readers take that as "no link".
        /// </summary>
        public Link(string url)
        {
            Url = url.Trim();
        }

        public Link(Screen screen)
        {
            Url = ScreenPrefix + screen.Id.ToString("D") + ":" + screen.Name;
        }

        public string Url
        {
            get { return _url; }
            set { _url = value ?? ""; }
        }

        public LinkType Type
        {
            get { return _url.StartsWith(ScreenPrefix) ? LinkType.Screen : LinkType.Url; }
        }

        /// <summary>
        /// Guid.Empty unless this is a screen link.
        /// </summary>
        public Guid ScreenId
        {
            get { return Type == LinkType.Screen ? new Guid(_url.Substring(ScreenPrefix.Length, 36)) : Guid.Empty; }
        }

        public bool IsEmpty
        {
            get { return _url.Length == 0; }
        }

        /// <summary>
        /// The screen's name for screen links, else the URL.
        /// </summary>
        public override string ToString()
        {
            return Type == LinkType.Screen ? _url.Substring(Math.Min(_url.Length, ScreenPrefix.Length + 37)) : _url;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
