/*
 * Pairs PrototypeGroupBox with GroupBoxControl. Unlike ButtonContributor, both CanContribute
 * overloads accept the matching types, yet both Contribute methods hold only an empty statement. A
 * group box is therefore claimed in each direction, but none of its own properties are copied
 * here.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class GroupBoxContributor : AbstractContributor<PrototypeGroupBox, GroupBoxControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is GroupBoxControl) && (sourceComponent is PrototypeGroupBox);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            // Nothing specific to group boxes is transferred; the lone semicolon is an empty
            // statement.
            ;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (sourceControl is GroupBoxControl) && (destinationComponent is PrototypeGroupBox);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ;
        }
    }
}
