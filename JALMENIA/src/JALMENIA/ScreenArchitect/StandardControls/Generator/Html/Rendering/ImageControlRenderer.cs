/*
 * Renders an image control as an HTML img whose source is a PNG file written to the render
 * context's content store. The control's own image is used, falling back to a default prototype
 * image of the control's size; if both are null, nothing is emitted. The img has no border, links
 * to the control's link URL and uses the control's text as its alternative text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class ImageControlRenderer : RendererBase<ImageControl>
    {
        public override void RenderTarget(ImageControl target, SectionContainer parent, IRenderEngine engine)
        {
            var image = target.Image ?? PrototypeImage.GetDefaultImage(target.Size);

            if (image != null)
            {
                EnsureRenderContext("RenderTarget");

                var imageFile = RenderImageFile(target, image, target.Size, RenderContext.Current.ContentStore);
                var url = target.Link.Url;
                parent.Image().Border(0).Src(imageFile).LinkTo(url).ForControl(target)
                    .AlternativeText(target.Text);
            }
        }

        private string RenderImageFile(ScreenArchitect.PrototypeModel.Control control, Image image, Size size, IContentStore contentStore)
        {
            if(image == null)
                throw new ArgumentNullException("image");

            // The image is rescaled to the control's size before it is saved. The store creates
            // the file and returns its name through the out parameter, and the caller uses that
            // name as the src.
            var sizedImage = new Bitmap(image, size);
            string fileName;

            using (var file = contentStore.CreateNewFileStream(control, ".png", out fileName))
            {
                sizedImage.Save(file, ImageFormat.Png);
            }

            return fileName;
        }
    }
}
