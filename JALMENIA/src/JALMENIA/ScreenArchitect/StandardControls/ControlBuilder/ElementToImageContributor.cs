/*
 * Restores image controls from elements. Activate creates an empty ImageControl, and Contribute
 * decodes the bytes in the Image tagged value into a bitmap. ImageToElementContributor writes
 * those bytes as PNG under the same tag.
 */
using System.IO;
using System.Drawing;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using Image = System.Drawing.Image;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToImageContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Image";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A direct cast: a destination that is not an ImageControl throws
            // InvalidCastException.
            var target = (ImageControl) destinationControl;
            byte[] data = sourceElement.ReadBytesTaggedValue("Image");
            // Null or empty data leaves the control's Image as it was.
            if(data != null && data.Length > 0)
            {
                using(var stream = new MemoryStream(data))
                using(var loaded = Image.FromStream(stream))
                {
                    // Copies into a new Bitmap because an image from Image.FromStream needs its
                    // stream to stay open. The copy stays valid after the stream and the loaded
                    // image are disposed at the end of the using blocks.
                    target.Image = new Bitmap(loaded);
                }
            }
        }

        public override bool CanActivate(Element element)
        {
            return element.Stereotype == "ScreenArchitect.Image";
        }

        public override Control Activate(Element element)
        {
            return new ImageControl();
        }
    }
}
