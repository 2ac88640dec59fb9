/*
 * Copies the identifier, internal key and background colour between a Windows Forms tab page and
 * its prototype model tab page, in both directions. In each direction the tab page is wrapped in a
 * new TabPagePropertiesView, and the values are read from or written through that view rather than
 * the tab page itself. Both CanContribute overloads leave the type check to the base class's
 * Matches.
 */
using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using System.ComponentModel;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;
using TabPage = System.Windows.Forms.TabPage;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class TabPageContributor : AbstractContributor<TabPage, Models.TabPage>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return Matches(destinationControl, sourceComponent);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            TabPagePropertiesView view = new TabPagePropertiesView((TabPage)sourceComponent);
            destinationControl.Id = view.ArtifactId;
            destinationControl.InternalKey = view.ElementGuid;

            ((Models.TabPage) destinationControl).BackColor = view.BackColor;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            // The arguments are swapped relative to this overload's parameters, so Matches gets
            // the model control first and the component second, as in the other overload.
            return Matches(sourceControl, destinationComponent);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            TabPagePropertiesView view = new TabPagePropertiesView((TabPage)destinationComponent);
            view.ArtifactId = sourceControl.Id;
            // A missing key is written as Guid.Empty; any non-null key is unboxed as a Guid, so a
            // key of another type throws InvalidCastException.
            view.ElementGuid = (sourceControl.InternalKey == null) ? Guid.Empty : (Guid) sourceControl.InternalKey;
            view.BackColor = ((Models.TabPage) sourceControl).BackColor;
        }
    }
}
