/*
 * Pairs PrototypeTransparentLink with TransparentLinkControl through the generic base. Both
 * CanContribute overloads return false and both Contribute methods are empty, so no
 * transparent-link properties are transferred in either direction.
 */
using System.ComponentModel;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Design.Converter
{
    public class TransparentLinkContributor : AbstractContributor<PrototypeTransparentLink, TransparentLinkControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return false;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return false;
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
        }
    }
}
