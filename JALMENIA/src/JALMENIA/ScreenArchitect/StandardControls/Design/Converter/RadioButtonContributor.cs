/*
 * Converts radio buttons between PrototypeRadioButton and RadioButtonControl, copying only the
 * Checked state in each direction. Activate is not overridden, so creation is left to the base.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class RadioButtonContributor : AbstractContributor<PrototypeRadioButton, RadioButtonControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is RadioButtonControl) && (sourceComponent is PrototypeRadioButton);
        }

        /// <summary>
        /// The direct casts rely on the preceding CanContribute; other types throw
        /// InvalidCastException.
        /// </summary>
        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((RadioButtonControl)destinationControl).Checked = ((PrototypeRadioButton)sourceComponent).Checked;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeRadioButton) && (sourceControl is RadioButtonControl);
        }

        /// <summary>
        /// Reverse direction: the control's Checked state is written onto the designer component.
        /// </summary>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((PrototypeRadioButton)destinationComponent).Checked = ((RadioButtonControl)sourceControl).Checked;
        }
    }
}
