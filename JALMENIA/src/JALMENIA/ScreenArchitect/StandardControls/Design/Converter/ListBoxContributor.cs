/*
 * Converts a list box between its prototype component and its designer control, one direction per
 * CanContribute/Contribute pair. Each CanContribute checks both types for its direction before the
 * matching Contribute runs, and Activate narrows the base result to PrototypeListBox.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    /// <summary>
    /// Copies the list items both ways between PrototypeListBox and ControlListBox by assigning the
    /// collection reference.
    /// </summary>
    public class ListBoxContributor : AbstractContributor<PrototypeListBox, ListBoxControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            // Both checks must pass, because Contribute casts without testing and would throw
            // InvalidCastException on other types.
            return (destinationControl is ListBoxControl) && (sourceComponent is PrototypeListBox);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((ListBoxControl)destinationControl).Items = ((PrototypeListBox)sourceComponent).ListItems;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeListBox) && (sourceControl is ListBoxControl);
        }

        /// <summary>
        /// Only ListItems is carried over in this direction; no selection is transferred.
        /// </summary>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((PrototypeListBox)destinationComponent).ListItems = ((ListBoxControl)sourceControl).Items;
        }

        public override IComponent Activate(ActivatorDelegate activator, Control control)
        {
            // The cast throws if the base activation yields anything other than a
            // PrototypeListBox.
            return (PrototypeListBox)base.Activate(activator, control);
        }
    }
}
