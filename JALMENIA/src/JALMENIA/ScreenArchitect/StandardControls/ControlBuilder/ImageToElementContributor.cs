/*
 * Saves an image control into a model element. It sets the ScreenArchitect.Image stereotype and
 * stores the picture as PNG bytes in the Image tagged value, together with a short note.
 * ElementToImageContributor decodes the same bytes when reloading.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using Image = System.Drawing.Image;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ImageToElementContributor : AbstractControlToElementContributor
    {
        public override bool CanContribute(Control sourceControl)
        {
            return sourceControl is ImageControl;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            // A direct cast: a source that is not an ImageControl throws InvalidCastException.
            var imageControl = (ImageControl) sourceControl;
            destinationElement.Stereotype = "ScreenArchitect.Image";

            WriteImageData(destinationElement, imageControl.Image);
        }

        private void WriteImageData(Element destinationElement, Image image)
        {
            // Builds the note text. For example, a 640 by 480 picture gives "640x480 image", and a
            // missing image gives "no image".
            string notes = image != null
                ? string.Format("{0}x{1} image", image.Width, image.Height)
                : "no image";
            // Stays null when there is no image, so the tag is written with null data, which the
            // reader skips.
            byte[] imageData = null;
            if(image != null)
            {
                using(var stream = new MemoryStream())
                {
                    // Always encodes as PNG, whatever format the image was loaded from.
                    image.Save(stream, ImageFormat.Png);
                    imageData = stream.ToArray();
                }
            }
            destinationElement.WriteBytesTaggedValue("Image", notes, imageData);
        }
    }
}
