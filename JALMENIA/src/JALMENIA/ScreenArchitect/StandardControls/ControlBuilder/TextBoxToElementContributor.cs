/*
 * Maps a TextBoxControl onto a repository element with the TextBox stereotype. The base class
 * handles matching and the shared properties, and this class then records whether the box is
 * multiline as a tagged value.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class TextBoxToElementContributor : AbstractStandardControlToElementContributor
    {
        public TextBoxToElementContributor() : base(typeof (TextBoxControl), Stereotypes.TextBox)
        {
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            base.Contribute(destinationElement, sourceControl);
            // The cast has no guard of its own and throws InvalidCastException for any other
            // control type.
            TaggedValueUtils.WriteTaggedValue(destinationElement, "IsMultiline", ((TextBoxControl) sourceControl).IsMultiline);
        }
    }
}
