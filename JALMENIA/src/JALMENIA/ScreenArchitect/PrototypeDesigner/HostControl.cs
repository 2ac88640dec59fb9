/*
 * Hosts a design surface's view inside a user control and exposes that surface's designer host.
 * The view is docked to fill the control, padded, given a white background and a nudge behaviour
 * for moving controls. Renaming the root screen goes through the component change service so the
 * designer is notified, and then the property grid is refreshed if the screen alone is selected.
 * The constructor builds the control's layout before attaching the host, and any exception during
 * host setup is logged rather than thrown.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Castle.Core.Logging;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;


namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    public class HostControl : UserControl
    {
        private HostSurface _hostSurface;
        private IContainer components;
        /// <summary>
        /// Starts as a no-op logger, so errors raised while the constructor runs InitializeHost are
        /// discarded, because Logger cannot be set until construction finishes.
        /// </summary>
        private ILogger _logger = NullLogger.Instance;

        public HostControl(HostSurface hostSurface)
        {
            InitializeComponent();
            InitializeHost(hostSurface);
        }

        #region Public properties

        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }
        
        public HostSurface HostSurface
        {
            get { return _hostSurface; }
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                return (IDesignerHost)_hostSurface.GetService(typeof(IDesignerHost));
            }
        }
        
        public string RootComponentName
        {
            get
            {
                IDesignerHost host = (IDesignerHost)_hostSurface.GetService(typeof(IDesignerHost));
                // The root component is cast directly to PrototypeScreen, so a root of any other
                // type throws InvalidCastException.
                PrototypeScreen comp = (PrototypeScreen) host.RootComponent;
                return comp.Name;
            }

            set
            {
                // The rename runs before the refresh so that the property grid reads the new name.
                ChangeRootComponentName(value);
                UpdatePropertyGridForScreen();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void InitializeHost(HostSurface hostSurface)
        {
            try
            {
                if (hostSurface == null) return;

                _hostSurface = hostSurface;

                // The view is cast with as, then parented and docked so it fills this control,
                // with DesignerDefaults offsets leaving space at the left and top.
                Control winView = _hostSurface.View as Control;
                winView.Parent = this;
                winView.Dock = DockStyle.Fill;
                winView.Padding = new Padding(DesignerDefaults.ScreenOffsetLeft, DesignerDefaults.ScreenOffsetTop, 0, 0);
                winView.Visible = true;
                winView.BackColor = Color.White;

                // Attach Behvior for moving the Controls.
                ControlNudgeBehaviour behavior = new ControlNudgeBehaviour(_hostSurface);
                behavior.AttachTo(winView);
            }
            catch (Exception exn)
            {
                _logger.Error("Exception occured while Initializing Host", exn);
            }
        }
        
        private void ChangeRootComponentName(string newName)
        {
            IDesignerHost host = DesignerHost;
            IComponentChangeService changeService = (IComponentChangeService)_hostSurface.GetService(typeof(IComponentChangeService));

            Control control = host.RootComponent as Control;
            // A root that is not a Control, or that has no Name property, is left unchanged and
            // raises no change notifications.
            if (control == null) return;
            
            string oldValue = control.Name;

            PropertyDescriptor nameProperty = System.ComponentModel.TypeDescriptor.GetProperties(host.RootComponent)["Name"];
            if (nameProperty == null) return;

            // The changing notification is raised on the calling thread. The two name assignments
            // and the changed notification run in the lambda below, which is marshalled to the
            // control's UI thread when InvokeRequired is true.
            changeService.OnComponentChanging(control, nameProperty);

            Action rename = () =>
            {
                nameProperty.SetValue(control, newName);
                control.Name = newName;
                // oldValue was captured before the assignment, so the event carries the old and
                // new names, for example "Screen1" to "Login".
                changeService.OnComponentChanged(control, nameProperty, oldValue, newName);
            };

            if (control.InvokeRequired)
                control.Invoke(rename);
            else
                rename();
        }
        
        private void UpdatePropertyGridForScreen()
        {
            IPropertyGridService propertyGridSvc = (IPropertyGridService)DesignerHost.GetService(typeof(IPropertyGridService));

            object[] objs = propertyGridSvc.GetSelection();
            // The grid is refreshed only when exactly one object, a PrototypeScreen, is selected;
            // with two items selected nothing is refreshed.
            if (objs != null &&
                objs.Length == 1 &&
                objs[0] is PrototypeScreen)
            {
                propertyGridSvc.RefreshSelection();
            }
        }

        /// <summary>
        /// Sets a default name and a 268x224 size before the host view is docked into the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "HostControl";
            this.Size = new System.Drawing.Size(268, 224);
            this.ResumeLayout(false);
        }
    }
}
