/*
 * Designer for the prototype radio button: newly created components get TabStop switched on, and
 * the property grid is filtered by the names Checked and Enabled.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    public class PrototypeRadioButtonDesigner : ButtonBaseDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            // Base initialization runs first, so its defaults are in place before TabStop is set
            // on top of them.
            base.InitializeNewComponent(defaultValues);
            PropertyDescriptor tabStopProperty = TypeDescriptor.GetProperties(Component)["TabStop"];
            // TabStop is written only when the component exposes it as a writable, browsable bool
            // property, so a component that lacks, hides or locks it is left unchanged.
            if ((tabStopProperty != null) &&
                (tabStopProperty.PropertyType == typeof(bool)) &&
                (!tabStopProperty.IsReadOnly) &&
                (tabStopProperty.IsBrowsable))
                tabStopProperty.SetValue(Component, true);
        }
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // Remove the Checked Property since our prototype control 
            // dips into the base class (System.Windows.Form.RadioButton)
            // to create the check visual
            PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "Checked", "Enabled");
        }
    }
}
