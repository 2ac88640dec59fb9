/*
 * Design-time support for panels: PanelDesigner draws a dashed outline around a borderless panel
 * so its edges stay visible on the design surface. It picks a lighter or darker shade of the
 * panel's back color so the outline contrasts with it. FlowPanelDesigner builds on this: it opts
 * out of snap-line participation and strips padding snap lines from the list the base designer
 * returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design {
    public class PanelDesigner : ScrollableControlDesigner {

        public PanelDesigner() {
            // Mono's AutoResizeHandles setter throws NotImplementedException; the panel then keeps
            // the plain resize handles.
            try {
                this.AutoResizeHandles = true;
            } catch (NotImplementedException) {
            }
        }

        protected Pen BorderPen {
            get {
                // Brightness below 0.5 counts as dark, so the outline is lightened. A black back
                // color therefore gives a lighter dash and a white one a darker dash.
                Color color = this.Control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(this.Control.BackColor) : ControlPaint.Dark(this.Control.BackColor);
                // A new pen is made on each read, so the caller owns it and must dispose it, as
                // DrawBorder does.
                return new Pen(color) { DashStyle = DashStyle.Dash };
            }
        }

        protected virtual void DrawBorder(Graphics graphics) {
            Panel panel = (Panel)this.Component;
            if (panel != null && panel.Visible) {
                Pen pen = this.BorderPen;
                Rectangle clientRectangle = this.Control.ClientRectangle;
                // DrawRectangle covers width plus one pixels, so shrinking by one keeps the right
                // and bottom edges inside the client area.
                clientRectangle.Width--;
                clientRectangle.Height--;
                graphics.DrawRectangle(pen, clientRectangle);
                pen.Dispose();
            }
        }

        protected override void OnPaintAdornments(PaintEventArgs pe) {
            Panel panel = (Panel)this.Component;
            // Only borderless panels get the outline, since a visible border already marks the
            // edges.
            if (panel.BorderStyle == BorderStyle.None) {
                this.DrawBorder(pe.Graphics);
            }
            // Base adornments are painted after the outline, on top of it.
            base.OnPaintAdornments(pe);
        }
    }

    public class FlowPanelDesigner : PanelDesigner {
        public override bool ParticipatesWithSnapLines {
            get {
                return false;
            }
        }

        public override System.Collections.IList SnapLines {
            get {
                // Create the filtered snapLines objects
                System.Collections.ArrayList lines = (System.Collections.ArrayList)base.SnapLines;
                System.Collections.ArrayList newLines = new System.Collections.ArrayList(4);

                // Matches are only collected here and removed in a second loop, because removing
                // from an ArrayList while enumerating it throws.
                foreach (SnapLine snapLine in lines) {
                    // filter the padding snapLines of the panel
                    if (snapLine.Filter != null &&
                        snapLine.Filter.Contains("Padding"))
                        newLines.Add(snapLine);
                }

                // now remove the filtered snap lines
                foreach (SnapLine snapLine in newLines) {
                    lines.Remove(snapLine);
                }
                // The base's own list object is returned, now without the padding lines.
                return lines;
            }
        }

        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs de) {
            base.OnDragDrop(de);
        }
    }
}
