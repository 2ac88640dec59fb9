/*
 * Renders a Screen model to a bitmap. It converts the model into a designer control, adds that
 * control to a host control just outside the host's visible area, draws it, then removes and
 * disposes it. Rendering runs on the host control's UI thread, marshalled through Invoke when
 * needed. Before drawing, the order of the top-level children is reversed and children marked as
 * excluded from preview are removed. On Mono the children are drawn by hand. The result is framed
 * with a one-pixel black border.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.ExceptionHandling;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Design;
using Control = System.Windows.Forms.Control;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    public class ScreenPreviewRenderer : IScreenPreviewRenderer
    {
        private readonly ModelControlConverter _converter;

        public ScreenPreviewRenderer(ModelControlConverter converter)
        {
            _converter = converter;
        }

        public Image RenderScreen(Control hostControl, Screen screen)
        {
            if (hostControl == null)
            {
                throw new ArgumentNullException("hostControl");
            }

            if (screen == null)
            {
                throw new ArgumentNullException("screen");
            }

            // Invoke runs the render synchronously on the host's UI thread and returns the bitmap
            // to this caller.
            if (hostControl.InvokeRequired)
                return (Bitmap)hostControl.Invoke(new Commons.Func<Bitmap>(() => RenderScreenCore(hostControl, screen)));
            return RenderScreenCore(hostControl, screen);
        }

        // does not require invoking as it is done in the caller already
        private Bitmap RenderScreenCore(Control hostControl, Screen screen)
        {
            try
            {
                var converterContext = new ModelControlConverter.Context();
                // Each render uses a fresh converter context.
                var control = (Control)_converter.ConvertToDesigner(converterContext, screen);

                try
                {
                    // Zero sizes are rejected before a Bitmap is created. The control is disposed
                    // before the rethrow, because no host owns it yet.
                    if (control.Width == 0)
                    {
                        throw new ArgumentException("Width of control must be greater then 0");
                    }

                    if (control.Height == 0)
                    {
                        throw new ArgumentException("Height of control must be greater then 0");
                    }
                }
                catch (Exception)
                {
                    control.Dispose();
                    throw;
                }

                ReverseZOrders(control);
                RemoveExcludedControls(control);

                // Placing the control at the host's width and height puts it just past the host's
                // bottom-right corner; a 400x300 host puts it at (400,300).
                control.Location = new Point(hostControl.Width, hostControl.Height);

                try
                {
                    hostControl.Controls.Add(control);

                    var bitmap = new Bitmap(control.Width, control.Height);
                    control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                    // Mono's DrawToBitmap draws the control alone, without its children.
                    if (EnvironmentDetails.IsMono)
                    {
                        DrawChildren(control, bitmap, Point.Empty);
                    }

                    using (var g = Graphics.FromImage(bitmap))
                    {
                        // The rectangle ends at width-1 and height-1 so the right and bottom edges
                        // fall inside the bitmap; for 200x100 it spans (0,0) to (199,99).
                        g.DrawRectangle(Pens.Black, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                    }

                    hostControl.Controls.Remove(control);

                    return bitmap;
                }
                finally
                {
                    // Runs on both success and failure: detaches the control if an exception left
                    // it in the host, then always disposes it. The returned bitmap belongs to the
                    // caller.
                    if (hostControl.Controls.Contains(control))
                    {
                        hostControl.Controls.Remove(control);
                    }

                    control.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Writes the exception to the console and rethrows it unchanged.
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Recurses through the tree, adding each parent's offset to origin: a child at (10,5)
        /// inside a child at (20,30) is drawn at (30,35). Invisible or zero-sized children are
        /// skipped together with their whole subtree.
        /// </summary>
        private static void DrawChildren(Control control, Bitmap bitmap, Point origin)
        {
            // The last child is the back-most one, so drawing runs from the end.
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                Control child = control.Controls[i];
                if (!child.Visible || child.Width <= 0 || child.Height <= 0)
                {
                    continue;
                }
                var location = new Point(origin.X + child.Left, origin.Y + child.Top);
                using (var childBitmap = new Bitmap(child.Width, child.Height))
                using (var g = Graphics.FromImage(bitmap))
                {
                    child.DrawToBitmap(childBitmap, new Rectangle(0, 0, child.Width, child.Height));
                    g.DrawImage(childBitmap, location);
                }
                DrawChildren(child, bitmap, location);
            }
        }

        private void RemoveExcludedControls(Control control)
        {
            // Iterates over an array snapshot, because removing from the live Controls collection
            // while enumerating it would change it. An excluded child is removed with its subtree
            // and not visited further.
            foreach (var child in control.Controls.Cast<Control>().ToArray())
            {
                var previewExcludable = child as IPreviewExcludable;
                if (previewExcludable != null && previewExcludable.ExcludeFromPreview)
                {
                    control.Controls.Remove(child);
                }
                else
                {
                    RemoveExcludedControls(child);
                }
            }
        }

        /// <summary>
        /// Copies the children first, because SendToBack reorders the collection. With children
        /// A,B,C (A in front), sending C, then B, then A to the back leaves C,B,A. Only direct
        /// children are reordered.
        /// </summary>
        private void ReverseZOrders(Control control)
        {
            var list = new System.Collections.Generic.List<Control>();

            foreach (Control child in control.Controls)
            {
                list.Add(child);
            }

            for (var i = list.Count - 1; i >= 0; i--)
            {
                list[i].SendToBack();
            }
        }
    }
}
