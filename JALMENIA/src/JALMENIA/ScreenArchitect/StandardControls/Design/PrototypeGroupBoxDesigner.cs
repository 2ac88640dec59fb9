/*
 * Designer that lets the prototype group box hold child controls. New children default to the
 * top-left corner of the box's display area. The design grid is drawn over that area, and hit-test
 * replies are adjusted so that mouse input over the box reaches the designer.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design {
    
    class PrototypeGroupBoxDesigner : ParentControlDesigner {

        #region Overriden Properties
        
        protected override Point DefaultControlLocation {
            get {
                var box = (GroupBox) Control;
                Rectangle r = box.DisplayRectangle;
                return new Point(r.X, box.DisplayRectangle.Y);
            }
        }
        #endregion

        #region Design Time Properties

        protected override void PreFilterProperties(IDictionary properties) {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new[] { "Enabled" });
        }

        #endregion

        protected override void OnPaintAdornments(PaintEventArgs pe) {
            if(DrawGrid) {
                Control c = Control;

                Rectangle r = Control.DisplayRectangle;
                // The rectangle is widened by one pixel each way so the grid's last row and column
                // of dots, at the edge, are drawn too.
                r.Width += 1;
                r.Height += 1;

                ControlPaint.DrawGrid(pe.Graphics, r, GridSize, c.BackColor);
            }
        }

        private const int WM_NCHITTEST = 0x0084;

        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_NCHITTEST) {
                base.WndProc(ref m);
                // A hit-test result of -1 (HTTRANSPARENT) would pass the mouse to the window
                // beneath; it is replaced with 1 (HTCLIENT) so the box itself is hit.
                if(((int)m.Result) == -1) {
                    m.Result = (System.IntPtr)1;
                }
            } else {
                base.WndProc(ref m);
            }
        }
    }
    
}
