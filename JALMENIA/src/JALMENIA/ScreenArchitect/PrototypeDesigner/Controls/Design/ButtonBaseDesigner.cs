using System.Collections;
using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name.
	/// </summary>
	public class ButtonBaseDesigner : ControlDesigner
	{
		/// <summary>
		/// Does not call the base: Mono's ControlDesigner.InitializeNewComponent throws
		/// NotImplementedException. New buttons keep the defaults of their constructor.
		/// </summary>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
		}
	}
}
