/*
 * Table designer that first runs the base table layout designer's property filtering and only then
 * passes the Model and Enabled names to PropertyPruner.Prune.
 */
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Table
{
	internal class PrototypeTableDesigner : JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design.TableLayoutPanelDesigner
	{
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);
			PropertyPruner.Prune(properties, new string[]
			{
				"Model",
				"Enabled"
			});
		}
	}
}
