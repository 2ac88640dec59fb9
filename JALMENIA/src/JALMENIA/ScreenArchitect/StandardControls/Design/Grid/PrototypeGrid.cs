/*
 * Windows Forms control that shows a GridModel on a prototype diagram as a fixed-size SourceGrid,
 * or a prompt label when there is no model. Setting Model rebuilds the child controls through
 * RegenerateGrid. RegenerateGrid uses GridImporter with a DefaultGridView, so model cells map one
 * to one onto grid cells with no header row or column. The control's size is then locked to the
 * size the model reports.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Grid that can appear as an element on prototype diagrams
    /// </summary>
    [ToolboxBitmap(typeof (DataGrid))]
    [ToolboxName("Grid")]
    [Designer(typeof(PrototypeGridDesigner))]
    [Model(typeof(GridControl))]
    public class PrototypeGrid : Control, IArtifactReference
    {
        private GridModel _model;
        private Guid _artifactId = Guid.NewGuid();

        /// <summary>
        /// New prototype diagram grid
        /// </summary>
        public PrototypeGrid()
        {
            // Only the width is set here and the current height is kept. Both are replaced by the
            // model's size once a model is assigned.
            Size = new Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
            // _model is still null at this point, so a new control starts out showing the prompt
            // label.
            RegenerateGrid();
        }

        /// <summary>
        /// Model of the grid
        /// </summary>
        [DesignOnly(true)]
        [Editor(typeof (GridEditor), typeof (UITypeEditor))]
        [Category("Contents")]
        [Description("The grids model")]
        public GridModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // Every assignment rebuilds the child controls, even when the same model instance
                // is assigned again.
                RegenerateGrid();
            }
        }

        /// <summary>
        /// Unique ID for the artifact this control represents 
        /// </summary>
        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        /// <summary>
        /// Unique ID of this element in the prototype
        /// </summary>
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid
        {
            get;
            set;
        }

        private void RegenerateGrid()
        {
            // Clearing first leaves exactly one child, either the grid or the label, after each
            // rebuild.
            Controls.Clear();
            if (_model != null)
            {
                SourceGrid.Grid grid = new SourceGrid.Grid();
                grid.Dock = DockStyle.Fill;
                GridImporter importer = new GridImporter();
                DefaultGridView view = new DefaultGridView(grid);
                importer.ImportToGrid(_model, view);
                Controls.Add(grid);

                Size size = _model.GetSize();
                Size newSize = new Size(size.Width, size.Height);
                // Setting Size, MinimumSize and MaximumSize to one value stops the control from
                // being resized away from the model's size. The else branch leaves these limits as
                // they were.
                this.Size = this.MinimumSize = this.MaximumSize = newSize;
            }
            else
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.Text = "Edit the Model to set the contents of the grid.";
                Controls.Add(label);
            }
            Invalidate();
        }
    }
}
