/*
 * Designer for prototype labels: after the transparent-background base designer has filtered the
 * properties, it filters the property dictionary again by the names TextAlign, Font and ForeColor
 * through PropertyPruner.
 */
using ScreenArchitect.Controls.Standard.Design;
using System.Collections;
using System.ComponentModel.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    internal class PrototypeLabelDesigner : TransparentBackgroundDesignerBase 
    {
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "TextAlign", "Font", "ForeColor" );
        }
    }
}
