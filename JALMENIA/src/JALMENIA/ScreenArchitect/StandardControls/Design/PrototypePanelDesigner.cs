/*
 * Designer for the prototype panel that draws a dashed outline around a borderless panel, so its
 * bounds stay visible on the design surface. OnPaintAdornments calls DrawBorder only when
 * BorderStyle is None. DrawBorder takes a pen from BorderPen, whose color contrasts with the
 * panel's back color. The designer also filters the grid by Text, BackColor and Enabled.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;


namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    internal class PrototypePanelDesigner : ScrollableControlDesigner
    {
        public PrototypePanelDesigner()
        {
            // Mono's AutoResizeHandles setter throws NotImplementedException; the panel then keeps
            // the plain resize handles.
            try
            {
                AutoResizeHandles = true;
            }
            catch (System.NotImplementedException)
            {
            }
        } 

        protected Pen BorderPen
        {
            get
            {
                // Dark back colors (brightness below 0.5) get a lighter outline and light ones get
                // a darker outline; for example, black has brightness 0 and so maps to a lighter
                // shade.
                var color = Control.BackColor.GetBrightness() < 0.5 ? 
                						ControlPaint.Light(Control.BackColor) : 
										ControlPaint.Dark(Control.BackColor);
                // A new pen is created on every read, and the caller owns it and must dispose it,
                // as DrawBorder does.
                return new Pen(color)
                {
                    DashStyle = DashStyle.Dash
                };
            }
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "Text", "BackColor", "Enabled");
        }

        protected virtual void DrawBorder(Graphics graphics)
        {
            var panel = (Panel)Component;
            if (panel == null || !panel.Visible) return;

            var borderPen = BorderPen;
            var clientRectangle = Control.ClientRectangle;
            // DrawRectangle draws one pixel past the width and height, so a 100x50 client area
            // becomes 99x49 to keep the right and bottom edges visible.
            clientRectangle.Width -= 1;
            clientRectangle.Height -= 1;
            graphics.DrawRectangle(borderPen, clientRectangle);
            borderPen.Dispose();
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            var panel = (Panel)Component;
            if (panel.BorderStyle == BorderStyle.None)
            {
                DrawBorder(pe.Graphics);
            }
            base.OnPaintAdornments(pe);
        }

    }
}
