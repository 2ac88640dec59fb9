/*
 * Base for contributors that match a control by its type and stamp one fixed stereotype on the
 * element. Subclasses call base.Contribute first and then write their own tagged values.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
	public abstract class AbstractStandardControlToElementContributor : AbstractControlToElementContributor
	{
		private readonly Type _controlType;
		private readonly string _stereotype;

		protected AbstractStandardControlToElementContributor(Type controlType, string stereotype)
		{
			// An empty stereotype is rejected as well as null, because the stereotype is what
			// identifies the element kind when it is read back.
			if(string.IsNullOrEmpty(stereotype))
				throw new ArgumentNullException("stereotype");

			_stereotype = stereotype;
			_controlType = controlType;
		}

		public override bool CanContribute(Control sourceControl)
		{
			// IsAssignableFrom means subclasses of the configured control type match too.
			return _controlType.IsAssignableFrom(sourceControl.GetType());
		}

		public override void Contribute(Element destinationElement, Control sourceControl)
		{
			destinationElement.Stereotype = _stereotype;
		}
	}
}
