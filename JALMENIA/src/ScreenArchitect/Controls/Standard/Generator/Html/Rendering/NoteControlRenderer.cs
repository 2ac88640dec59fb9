/*
 * Renders a note control as an image tag that shows the note icon, with the note's text as both
 * alternative text and tooltip.
 */
using System.Drawing;
using System.Drawing.Imaging;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Properties;

namespace ScreenArchitect.Controls.Standard.Generator.Html.Rendering
{
    /// <summary>
    /// A note shows as its icon, as in the designer; its text is the icon's tooltip.
    /// </summary>
    public class NoteControlRenderer : RendererBase<NoteControl>
    {
        public override void RenderTarget(NoteControl target, SectionContainer parent, IRenderEngine engine)
        {
            EnsureRenderContext("RenderTarget");

            // Each note gets its own PNG copy of the icon in the content store; the store picks
            // the file name, which becomes the image's src.
            string fileName;
            using (Image icon = Resources.note)
            using (var file = RenderContext.Current.ContentStore.CreateNewFileStream(target, ".png", out fileName))
            {
                icon.Save(file, ImageFormat.Png);
            }
            parent.Image().Border(0).Src(fileName).ForControl(target)
                .AlternativeText(target.Text)
                .Attr("title", target.Text);
        }
    }
}
