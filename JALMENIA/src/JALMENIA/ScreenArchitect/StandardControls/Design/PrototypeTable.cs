/*
 * This is a TableLayoutPanel offered as a design-time "Table" control, whose column and row layout
 * is edited as a TableModel. Reading Model builds a fresh model from the current ColumnStyles and
 * RowStyles. Assigning one sets ColumnCount and RowCount, syncs both style collections to it and
 * repaints. The constructor sets a default width and hands the new instance to the resolved
 * IControlAdoptor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design.Table;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ColumnStyle = System.Windows.Forms.ColumnStyle;
using RowStyle = System.Windows.Forms.RowStyle;

namespace JALMENIA.ScreenArchitect.StandardControls.Design {
    [ToolboxName("Table")]
    [Designer(typeof(PrototypeTableDesigner))]
    [ToolboxBitmap(typeof(TableLayoutPanel))]
    [Model(typeof(TableControl))]
    public class PrototypeTable: TableLayoutPanel, IArtifactReference {
        public PrototypeTable() {
            // Only the width is defaulted; the height keeps the base control's value.
            Size = new Size(ControlDefaults.Width, Size.Height);
            // The adoptor is resolved from the container during construction, so one must be
            // registered before any table is created.
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [Description("The table model")]
        [DesignOnly(true)]
        [Category("Contents")]
        [Editor(typeof (TableEditor), typeof (UITypeEditor))]
        public TableModel Model {
            // Each read returns a new snapshot, so editing it changes nothing until the model is
            // assigned back.
            get { return GetModel(); }
            set { SetModel(value); }
        }

        /// <summary>
        /// Each instance gets its own id at creation; the setter lets a stored id replace it.
        /// </summary>
        Guid _artifactId = Guid.NewGuid();
        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public Guid ElementGuid { get; set; }

        public TableModel GetModel() {
            TableModel tableModel = new TableModel();
            foreach (ColumnStyle column in ColumnStyles) {
                tableModel.Columns.Add(StandardControls.Models.ColumnStyle.FromWinformsColumnStyle(column));
            }
            foreach (RowStyle row in RowStyles) {
                tableModel.Rows.Add(StandardControls.Models.RowStyle.FromWinformsRowStyle(row));
            }
            return tableModel;
        }

        public void SetModel(TableModel tableModel) {
            // Counts follow the model. A model with 3 columns and 2 rows gives ColumnCount 3 and
            // RowCount 2, and the styles are trimmed or extended to those lengths. An empty model
            // clears every style.
            ColumnCount = tableModel.Columns.Count;
            RowCount = tableModel.Rows.Count;
            SetColumnStyles(tableModel);
            SetRowStyles(tableModel);
            // Invalidate forces a repaint so the designer shows the new layout at once.
            Invalidate(); 
        }

        /// <summary>
        /// Existing styles are updated in place by index, missing ones appended and those beyond
        /// the model's count removed, so GetModel reads back the same columns and rows.
        /// </summary>
        void SetColumnStyles(TableModel tableModel) {
            int i = 0;
            foreach (StandardControls.Models.ColumnStyle columnStyle in tableModel.Columns) {
                if (ColumnStyles.Count <= i) {
                    // The model's width is converted to float for the WinForms style.
                    ColumnStyles.Add(new ColumnStyle(columnStyle.SizeType, (float)columnStyle.Width));
                } else {
                    ColumnStyle curColumnStyle = ColumnStyles[i];
                    curColumnStyle.SizeType = columnStyle.SizeType;            
                    curColumnStyle.Width = (float)columnStyle.Width;
                }
                i++;
            }
            // With 5 existing styles and a 3-column model, the loop ends with i = 3. RemoveAt(3)
            // then runs twice, leaving 3 styles.
            while (ColumnStyles.Count > i) {
                ColumnStyles.RemoveAt(i);
            }
        }
        /// <summary>
        /// This is the same in-place sync as SetColumnStyles, applied to row heights.
        /// </summary>
        void SetRowStyles(TableModel tableModel) {
            int i = 0;
            foreach (StandardControls.Models.RowStyle rowStyle in tableModel.Rows) {
                if (RowStyles.Count <= i) {
                    RowStyles.Add(new RowStyle(rowStyle.SizeType, (float)rowStyle.Height));
                } else {
                    RowStyle curRowStyle = RowStyles[i];
                    curRowStyle.SizeType = rowStyle.SizeType;     
                    curRowStyle.Height = (float)rowStyle.Height;        
                }
                i++;
            }
            // Surplus trailing rows are dropped, so RowStyles ends with exactly as many entries as
            // the model has rows.
            while (RowStyles.Count > i) {
                RowStyles.RemoveAt(i);
            }
        }
    }
}
