/*
 * Converts a model element into a prototype-model control. Like the control-to-element converter,
 * it uses contributors that can be registered and unregistered, but it converts in the opposite
 * direction.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Store.ControlBuilder
{
    public interface IElementToControlConverter
    {
        void RegisterContributor(AbstractElementToControlContributor contributor);
        void UnregisterContributor(AbstractElementToControlContributor contributor);
        Control Convert(Element sourceElement);
    }
}
