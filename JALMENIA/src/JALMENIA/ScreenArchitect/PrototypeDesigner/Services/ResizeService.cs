using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
    /// <summary>
    /// Reports the bounds of designer controls while they are moved or resized, and the end of
    /// the measuring when the mouse is released.
    /// </summary>
    public class ResizeService : IResizeService
    {
        public event EventHandler<RectangleEventArgs> RectangleChanged;

        public event EventHandler MeasuringComplete;

        /// <summary>
        /// Components added later, e.g. from the toolbox, are attached as they arrive.
        /// </summary>
        public void AttachToDesignerServices(IServiceProvider provider)
        {
            var changeService = (IComponentChangeService)provider.GetService(typeof(IComponentChangeService));
            if (changeService != null)
            {
                changeService.ComponentAdded += (s, e) => AttachToResizeService(e.Component);
            }
        }

        public void AttachToResizeService(IComponent component)
        {
            var control = component as Control;
            if (control != null)
            {
                control.Move += Control_BoundsChanged;
                control.Resize += Control_BoundsChanged;
                control.MouseUp += Control_MouseUp;
            }
        }

        private void Control_BoundsChanged(object sender, EventArgs e)
        {
            var control = (Control)sender;
            EventHandler<RectangleEventArgs> handler = RectangleChanged;
            if (handler != null)
            {
                handler(this, new RectangleEventArgs(new Rectangle(control.Location, control.Size)));
            }
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            EventHandler handler = MeasuringComplete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
