/*
 * Keeps a prototype table's layout model, and each child's cell within it, in step with the
 * TableControl model in both directions. The Contribute methods copy the whole table model through
 * GetModel and SetModel. Child cell positions are handled in two handlers that Install attaches to
 * the ModelControlConverter's BuiltChildModel and BuiltChildComponent events. Install must
 * therefore run on a converter before it builds the children, or their positions are not carried
 * over.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class TableContributor : AbstractContributor<PrototypeTable, TableControl>, IInstallableConverter
    {
        public void Install(ModelControlConverter converter)
        {
            // Each call adds the handlers again, so installing twice on one converter runs each
            // handler twice per child.
            converter.BuiltChildModel += converter_BuiltChildModel;
            converter.BuiltChildComponent += converter_BuiltChildComponent;
        }

        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return destinationControl is TableControl && sourceComponent is PrototypeTable;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            (destinationControl as TableControl).Model = (sourceComponent as PrototypeTable).GetModel();
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return sourceControl is TableControl && destinationComponent is PrototypeTable;
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            (destinationComponent as PrototypeTable).SetModel((sourceControl as TableControl).Model);
        }

        /// <summary>
        /// Runs after a child component is built from a model: it reads the child's cell from the
        /// table model and places the component in that cell of the prototype table.
        /// </summary>
        private void converter_BuiltChildComponent(object sender, BuildingChildEventArgs e)
        {
            if (e.ParentControl is TableControl) {
                CellPosition position = (e.ParentControl as TableControl).GetPosition(e.Control);
                // A negative row or column means the child has no cell in the model, so
                // SetCellPosition is skipped and the component is left where the table puts it.
                if (position.Column >= 0 && position.Row >= 0) {
                    (e.ParentComponent as PrototypeTable).SetCellPosition((System.Windows.Forms.Control)e.Component, new TableLayoutPanelCellPosition(position.Column, position.Row));
                }
            }
        }

        /// <summary>
        /// Runs after a child model is built from a component: it reads the component's cell from
        /// the prototype table and records it on the table model.
        /// </summary>
        private void converter_BuiltChildModel(object sender, BuildingChildEventArgs e)
        {
            if (e.ParentControl is TableControl) {
                PrototypeTable table = (e.ParentComponent as PrototypeTable);
                // The cell is read from TableLayoutPanelCellPosition by name, and the CellPosition
                // below is built with the row first and the column second.
                TableLayoutPanelCellPosition cellPosition = table.GetCellPosition((System.Windows.Forms.Control)e.Component);
                (e.ParentControl as TableControl).SetPosition(e.Control, new CellPosition(cellPosition.Row, cellPosition.Column));
            }
        }
    }
}
