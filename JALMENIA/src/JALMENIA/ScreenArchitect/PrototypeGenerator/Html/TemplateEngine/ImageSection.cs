using System.IO;
using System.Web;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// An img element, wrapped in an anchor when it links somewhere.
    /// </summary>
    public class ImageSection : TagSection
    {
        private string _link;

        public ImageSection() : base("img")
        {
        }

        public ImageSection Border(int width)
        {
            Attr("border", width);
            return this;
        }

        public ImageSection Src(string url)
        {
            Attr("src", url);
            return this;
        }

        /// <summary>
        /// A null or empty url links nowhere.
        /// </summary>
        public ImageSection LinkTo(string url)
        {
            _link = string.IsNullOrEmpty(url) ? null : ResolveUrl(url);
            return this;
        }

        public ImageSection AlternativeText(string text)
        {
            Attr("alt", text);
            return this;
        }

        /// <summary>
        /// The anchor of LinkTo does the navigation, so no onclick is added.
        /// </summary>
        public new ImageSection ForControl(Control control)
        {
            base.ForControl(control, NavigationBehavior.None);
            return this;
        }

        public override void FlushTo(TextWriter writer)
        {
            if (_link == null)
            {
                base.FlushTo(writer);
                return;
            }
            writer.Write("<a href=\"{0}\">", HttpUtility.HtmlAttributeEncode(_link));
            base.FlushTo(writer);
            writer.Write("</a>");
        }
    }
}
