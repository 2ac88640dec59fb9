/*
 * Manages the design surfaces for prototype screens. Each surface it creates is a HostSurface
 * sharing one control converter, and GetHost loads a screen into a new surface and wraps it in a
 * HostControl with its own logger. The constructor routes designer selection changes to property
 * grid updates and attaches a resize service to this manager.
 */
using System;
using System.ComponentModel.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    public class HostSurfaceManager : DesignSurfaceManager
    {
        private readonly Converter.ModelControlConverter _controlConverter;

        public HostSurfaceManager(IServiceProvider serviceProvider, Converter.ModelControlConverter controlConverter)
            : base(serviceProvider)
        {
            // The converter is required because every surface created later receives it.
            if (controlConverter == null) throw new ArgumentNullException("controlConverter");

            _controlConverter = controlConverter;

            var des = (IDesignerEventService)GetService(typeof(IDesignerEventService));
            des.SelectionChanged += EventService_SelectionChanged;

            var resizeService = Commons.IoC.Resolve<Services.IResizeService>();
            resizeService.AttachToDesignerServices(this);
        }

        private void EventService_SelectionChanged(object sender, EventArgs e)
        {
            var hostSurface = (HostSurface)ActiveDesignSurface;

            if (hostSurface != null)
            {
                SelectionHelper.UpdatePropertyGridSelection(hostSurface);
            }
            else
            {
                SelectionHelper.ClearPropertyGridSelection(this);
            }
        }

        protected override DesignSurface CreateDesignSurfaceCore(IServiceProvider parentProvider)
        {
            // CreateDesignSurface calls this, so every surface from this manager is a HostSurface,
            // which the casts in GetHost and the selection handler rely on.
            return new HostSurface(parentProvider, this, _controlConverter);
        }

        public HostControl GetHost(PrototypeModel.Screen screen)
        {
            var host = (HostSurface)CreateDesignSurface((IServiceProvider)ServiceContainer);
            host.Load(screen);
            return new HostControl(host)
                       {
                           Logger = Commons.IoC.Resolve<Castle.Core.Logging.ILoggerFactory>().Create(typeof(HostControl))
                       };
        }

        public void AddService(Type type, object serviceInstance)
        {
            // Services added here land in the container that GetHost passes as parent provider to
            // each new surface.
            ServiceContainer.AddService(type, serviceInstance);
        }
    }
}
