/*
 * Writes a tree control into the page as a bordered, scrolling div of nested unstyled lists that
 * follow the model's current expansion state. RenderIcons first saves every icon of the model as a
 * PNG and builds a map from ImageIndex to file name. RenderNodes then shares that map across all
 * levels of its recursion.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Generator.Html.Rendering
{
    /// <summary>
    /// Renders the tree as nested lists in a scrolling box: children only under expanded nodes
    /// ("+" marks a collapsed node with children), node links as anchors, icons as PNG files.
    /// </summary>
    public class TreeControlRenderer : RendererBase<TreeControl>
    {
        public override void RenderTarget(TreeControl target, SectionContainer parent, IRenderEngine engine)
        {
            EnsureRenderContext("RenderTarget");

            using (var div = parent.Tag("div").ForControl(target))
            {
                div.Style.Attr("overflow", "auto").Attr("border", "1px solid #808080").Attr("background-color", "#ffffff");
                // Without a model the box stays empty and no icon files are written.
                if (target.Model != null)
                {
                    RenderNodes(target.Model.Nodes, div, RenderIcons(target));
                }
            }
        }

        /// <summary>
        /// Writes each icon once and gives its file name by ImageIndex (icon n has index n + 1,
        /// see Node.ImageIndex).
        /// </summary>
        private static IDictionary<int, string> RenderIcons(TreeControl target)
        {
            var files = new Dictionary<int, string>();
            var images = target.Model.Icons.Images;
            for (var i = 0; i < images.Count; i++)
            {
                string fileName;
                // The suffix uses the zero-based position and the key the one-based ImageIndex:
                // icon 0 is written with "_icon0.png" and stored under key 1.
                using (var file = RenderContext.Current.ContentStore.CreateNewFileStream(target, "_icon" + i + ".png", out fileName))
                {
                    images[i].GetImage().Save(file, ImageFormat.Png);
                }
                files.Add(i + 1, fileName);
            }
            return files;
        }

        private static void RenderNodes(NodeCollection nodes, TagSection parent, IDictionary<int, string> icons)
        {
            using (var list = parent.Tag("ul"))
            {
                // Each nested list indents its items by another 16 pixels, which gives the tree
                // its levels.
                list.Style.Attr("list-style", "none").Attr("margin", "0").AttrPx("padding-left", 16);
                foreach (var node in nodes)
                {
                    using (var item = list.Tag("li"))
                    {
                        item.Style.Attr("white-space", "nowrap");
                        if (node.Children.Count > 0 && !node.Expanded)
                        {
                            item.AppendLiteral("+ ");
                        }
                        string icon;
                        // ImageIndex -2, 0 or any value past the last icon has no entry, so such a
                        // node gets no image.
                        if (icons.TryGetValue(node.ImageIndex, out icon))
                        {
                            item.Image().Border(0).Src(icon).Style.Attr("vertical-align", "middle");
                        }
                        // Nodes with a link become anchors to its URL; the others are plain spans.
                        if (node.Link.IsEmpty)
                        {
                            item.Tag("span").AppendLiteral(node.Text);
                        }
                        else
                        {
                            item.Tag("a").Href(node.Link.Url).AppendLiteral(node.Text);
                        }
                        // Children of a collapsed node are left out of the page entirely and are
                        // only hinted at by the "+" written above.
                        if (node.Expanded && node.Children.Count > 0)
                        {
                            RenderNodes(node.Children, item, icons);
                        }
                    }
                }
            }
        }
    }
}
