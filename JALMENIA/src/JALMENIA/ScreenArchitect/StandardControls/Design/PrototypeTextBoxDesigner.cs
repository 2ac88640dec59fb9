/*
 * Text box designer that, after the base filtering, also passes the Multiline and Enabled property
 * names to PropertyPruner.Prune.
 */
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
	internal class PrototypeTextBoxDesigner : TextBoxDesigner
	{
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);
			PropertyPruner.Prune(properties, new string[]
			{
				"Multiline",
				"Enabled"
			});
		}
	}
}
