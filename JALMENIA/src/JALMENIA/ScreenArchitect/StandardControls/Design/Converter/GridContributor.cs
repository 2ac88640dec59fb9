/*
 * Converts grids between PrototypeGrid and GridControl by handing the Model object across in each
 * direction; no other grid property is copied here.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Design.Grid;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class GridContributor : AbstractContributor<PrototypeGrid, GridControl>
    {
        /// <summary>
        /// Both types must match so that the Contribute that follows can cast directly.
        /// </summary>
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is GridControl) && (sourceComponent is PrototypeGrid);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((GridControl)destinationControl).Model = ((PrototypeGrid)sourceComponent).Model;
        }

        /// <summary>
        /// Same pairing test as above with the roles swapped; either argument of the wrong type
        /// yields false.
        /// </summary>
        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeGrid) && (sourceControl is GridControl);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((PrototypeGrid)destinationComponent).Model = ((GridControl)sourceControl).Model;
        }
    }
}
