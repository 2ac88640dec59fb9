/*
 * Declares conversion from prototype-model controls to model elements. Contributors can be
 * registered or unregistered to extend that conversion. BuildElement fills an element the caller
 * supplies, while CreateElement takes a package and returns an element.
 */
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using AlviTec.EnterpriseArchitect.API.Models;
using Package = AlviTec.EnterpriseArchitect.API.Models.Package;

namespace ScreenArchitect.Core.Store.ControlBuilder
{
    public interface IControlToElementConverter
    {
        void RegisterContributor(AbstractControlToElementContributor contributor);
        void UnregisterContributor(AbstractControlToElementContributor contributor);
        void BuildElement(Element destinationElement, Control sourceControl);
        /// <summary>
        /// The prototype-model Control is fully qualified here, unlike the plain Control in
        /// BuildElement.
        /// </summary>
        Element CreateElement(Package package, JALMENIA.ScreenArchitect.PrototypeModel.Control sourceControl);
    }
}
