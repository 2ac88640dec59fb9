/*
 * Contract for copying a prototype control onto an Element, where callers test CanContribute
 * before calling Contribute.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
	public abstract class AbstractControlToElementContributor
	{
		public abstract bool CanContribute(Control sourceControl);
		public abstract void Contribute(Element destinationElement, Control sourceControl);
	}
}
