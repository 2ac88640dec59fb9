/*
 * Carries the multiline flag between a prototype text box and its TextBoxControl model, in both
 * directions. Each CanContribute checks both runtime types, which is what keeps the as casts in
 * the matching Contribute from yielding null. Calling Contribute with other types, without that
 * check, throws NullReferenceException.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class TextBoxContributor : AbstractContributor<PrototypeTextBox, TextBoxControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return destinationControl is TextBoxControl && sourceComponent is PrototypeTextBox;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            (destinationControl as TextBoxControl).IsMultiline = (sourceComponent as PrototypeTextBox).Multiline;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return destinationComponent is PrototypeTextBox && sourceControl is TextBoxControl;
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            (destinationComponent as PrototypeTextBox).Multiline = (sourceControl as TextBoxControl).IsMultiline;
        }
    }
}
