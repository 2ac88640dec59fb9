/*
 * Pairs NoteControl with the Note stereotype in both directions. The first class stores a note
 * through the standard base contributor, and the second creates an empty NoteControl for Note
 * elements without copying anything else onto it.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Models;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
namespace ScreenArchitect.Controls.Standard.ControlBuilder
{
    public class NoteToElementContributor : AbstractStandardControlToElementContributor
    {
        public NoteToElementContributor()
            : base(typeof(NoteControl), Stereotypes.Note)
        {
        }
    }

    public class ElementToNoteContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == Stereotypes.Note;
        }

        /// <summary>
        /// Nothing note-specific is read, so the new control keeps its defaults apart from whatever
        /// other contributors set.
        /// </summary>
        public override void Contribute(Control destinationControl, Element sourceElement)
        {
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == Stereotypes.Note;
        }

        public override Control Activate(Element sourceElement)
        {
            return new NoteControl();
        }
    }
}
