/*
 * Reverse contract: CanActivate and Activate create a control for an Element, then CanContribute
 * and Contribute fill in its properties from that element.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
	public abstract class AbstractElementToControlContributor
	{
		public abstract bool CanContribute(Element sourceElement);
		public abstract void Contribute(Control destinationControl, Element sourceElement);
		public abstract bool CanActivate(Element sourceElement);
		public abstract Control Activate(Element sourceElement);
	}
}
