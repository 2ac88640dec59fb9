/*
 * Pairs PrototypeButton with ButtonControl through the generic base but copies no properties. Both
 * CanContribute overloads return false, so a caller that checks them first never runs either
 * Contribute, and both are empty anyway.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class ButtonContributor : AbstractContributor<PrototypeButton, ButtonControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return false;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ;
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
