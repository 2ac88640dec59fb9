/*
 * Pairs PrototypeNote with NoteControl. Both CanContribute overloads accept the matching types,
 * but both Contribute methods are empty. Notes are therefore recognised in each direction, while
 * no note properties are copied here.
 */
using System.ComponentModel;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Design.Converter
{
    public class NoteContributor : AbstractContributor<PrototypeNote, NoteControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is NoteControl) && (sourceComponent is PrototypeNote);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeNote) && (sourceControl is NoteControl);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
        }
    }
}
