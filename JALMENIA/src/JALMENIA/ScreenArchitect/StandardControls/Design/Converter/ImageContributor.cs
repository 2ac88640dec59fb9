/*
 * Converts images between PrototypeImage and ImageControl by copying the Image property in each
 * direction. Each CanContribute checks both argument types before the matching Contribute casts
 * them.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class ImageContributor : AbstractContributor<PrototypeImage, ImageControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is ImageControl) && (sourceComponent is PrototypeImage);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            // The direct casts throw InvalidCastException if this is called without a passing
            // CanContribute check.
            ImageControl destination = (ImageControl)destinationControl;
            PrototypeImage source = (PrototypeImage)sourceComponent;

            destination.Image = source.Image;
        }

        /// <summary>
        /// The argument roles are swapped relative to the first overload.
        /// </summary>
        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeImage) && (sourceControl is ImageControl);
        }

        /// <summary>
        /// Model control back to designer component, mirroring the method above.
        /// </summary>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            PrototypeImage destination = (PrototypeImage)destinationComponent;
            ImageControl source = (ImageControl)sourceControl;

            destination.Image = source.Image;
        }
    }
}
