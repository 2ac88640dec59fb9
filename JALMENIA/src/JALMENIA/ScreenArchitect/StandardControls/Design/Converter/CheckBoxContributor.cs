/*
 * Converts check boxes between the designer's PrototypeCheckBox and the model's CheckBoxControl,
 * copying only the Checked state in each direction. Each CanContribute tests both argument types
 * so the matching Contribute can cast without further checks. Activate adjusts the component that
 * the base creates.
 */
using System;
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class CheckBoxContributor : AbstractContributor<PrototypeCheckBox, CheckBoxControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is CheckBoxControl) && (sourceComponent is PrototypeCheckBox);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((CheckBoxControl)destinationControl).Checked = ((PrototypeCheckBox)sourceComponent).Checked;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeCheckBox) && (sourceControl is CheckBoxControl);
        }

        /// <summary>
        /// Model control back to designer component, the reverse of the Contribute above.
        /// </summary>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((PrototypeCheckBox)destinationComponent).Checked = ((CheckBoxControl)sourceControl).Checked;
        }

        public override IComponent Activate(ActivatorDelegate activator, Control control)
        {
            PrototypeCheckBox checkBox = (PrototypeCheckBox)base.Activate(activator, control);
            // Forces the standard check box look rather than the push-button appearance, whatever
            // the base activation produced.
            checkBox.Appearance = System.Windows.Forms.Appearance.Normal;
            return checkBox;
        }
    }
}
