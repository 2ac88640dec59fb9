/*
 * Converts panels between PrototypePanel and PanelControl, copying only the background color in
 * each direction.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class PanelContributor : AbstractContributor<PrototypePanel, PanelControl>
    {
        /// <summary>
        /// Both argument types must match, because the Contribute that follows casts without
        /// checking.
        /// </summary>
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is PanelControl) && (sourceComponent is PrototypePanel);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((PanelControl)destinationControl).BackColor = ((PrototypePanel)sourceComponent).BackColor;
        }

        /// <summary>
        /// The operand order differs from the first overload, but the test is the same pair of type
        /// checks.
        /// </summary>
        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (sourceControl is PanelControl) && (destinationComponent is PrototypePanel);
        }

        /// <summary>
        /// Model control to designer component: the BackColor value moves from the control to the
        /// prototype panel.
        /// </summary>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((PrototypePanel)destinationComponent).BackColor = ((PanelControl)sourceControl).BackColor;
        }
    }
}
