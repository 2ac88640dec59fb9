/*
 * Renders a linkable control as a PNG. The subclass draws the image, which is written to a new
 * file from the current RenderContext's content store, and then a borderless image tag is added to
 * the parent section, pointing at that file and linking to the control's Link URL.
 */
using System.Drawing;
using System.Drawing.Imaging;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.ShapeControls.Generator.Html.Rendering
{
	public abstract class AbstractImageControlRenderer<T> : RendererBase<T> where T : Control, ILinkable
	{
		protected abstract Image RenderImage(Control control);

	    private string RenderImageFile(Control control, IContentStore contentStore)
        {
            string filename;

            // The using block closes the stream before the file name is returned, so the image is
            // written before the tag refers to it.
            using (var stream = contentStore.CreateNewFileStream(control, ".png", out filename))
            {
                Image image = RenderImage(control);
                image.Save(stream, ImageFormat.Png);
            }
            return filename;
        }

        public override void RenderTarget(T target, SectionContainer parent, IRenderEngine engine)
        {
            // Throws unless a RenderContext is active, because the content store comes from it.
            EnsureRenderContext("RenderTarget");

            string imageFile = RenderImageFile( target, RenderContext.Current.ContentStore);
            string link = target.Link.Url;

		    parent.Image().Border(0)
		        .Src(imageFile)
		        .LinkTo(link)
		        .ForControl(target);
        }
	}
}
