/*
 * Assembly-level attribute pairing a control type with a replacement designer type; both are
 * stored as given, without null checks, and exposed read-only.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AlternativeDesignerAttribute : Attribute
	{
		private readonly Type _controlType;
		private readonly Type _replacementDesigner;

		public AlternativeDesignerAttribute(Type controlType, Type replacementDesigner)
		{
			_controlType = controlType;
			_replacementDesigner = replacementDesigner;
		}

		public Type ControlType
		{
			get { return _controlType; }
		}

		public Type ReplacementDesigner
		{
			get { return _replacementDesigner; }
		}
	}
}
