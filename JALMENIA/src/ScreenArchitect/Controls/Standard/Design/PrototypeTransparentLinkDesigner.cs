/*
 * Designer for a transparent link control that builds on the transparent background designer.
 * After the base filtering it passes the Link and ExcludeFromPreview names to
 * PropertyPruner.Prune, and it supplies a single LinkableDesignerActionList for the designed
 * component.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace ScreenArchitect.Controls.Standard.Design
{
	internal class PrototypeTransparentLinkDesigner : TransparentBackgroundDesignerBase
	{
		private DesignerActionListCollection _actions;

		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);

			PropertyPruner.Prune(properties, new[]
			                                 	{
			                                 		"Link",
													"ExcludeFromPreview"
			                                 	});
		}

	    public override DesignerActionListCollection ActionLists
    	{
			get
			{
				// Created once on first access and cached in _actions.
				if (_actions == null)
				{
					_actions = new DesignerActionListCollection();
					_actions.Add(new LinkableDesignerActionList(Component));
				}

				return _actions;
			}
    	}
	}
}
