/*
 * Passes the tree model between a prototype tree component and the TreeControl model by assigning
 * the Model property in each direction. Each CanContribute accepts only that exact pair of runtime
 * types, and the as casts in Contribute rely on it.
 */
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Design.Tree;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    /// <summary>
    /// The global:: prefix is needed here: inside namespace JALMENIA.ScreenArchitect, a bare
    /// ScreenArchitect would resolve to JALMENIA.ScreenArchitect rather than to the top-level
    /// namespace.
    /// </summary>
    public class TreeContributor : AbstractContributor<PrototypeTree, global::ScreenArchitect.Controls.Standard.Models.TreeControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return destinationControl is global::ScreenArchitect.Controls.Standard.Models.TreeControl && sourceComponent is PrototypeTree;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            (destinationControl as global::ScreenArchitect.Controls.Standard.Models.TreeControl).Model = (sourceComponent as PrototypeTree).Model;
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return destinationComponent is PrototypeTree && sourceControl is global::ScreenArchitect.Controls.Standard.Models.TreeControl;
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            (destinationComponent as PrototypeTree).Model = (sourceControl as global::ScreenArchitect.Controls.Standard.Models.TreeControl).Model;
        }
    }
}
