/*
 * COM-visible entry point that the host loads. It hands CreateContainer to the base decorator,
 * which uses it to obtain the add-in's IoC container.
 */
using System;
using System.Runtime.InteropServices;
using Castle.Windsor;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Addin
{
    [CLSCompliant(false)]
    [Guid("3D864CB6-8738-3247-B08A-897D9D474145")]
    [ComVisible(true)]
    public class ScreenArchitectPrototypeHost : AbstractHostingAddinDecorator
    {
        private IBootStrapper _bootStrapper;

        public ScreenArchitectPrototypeHost()
            : base(CreateContainer)
        {
        }

        /// <summary>
        /// Casts the host back to this type and builds its BootStrapper in integrated mode on the
        /// first call. Later calls reuse it, so each host instance keeps one container.
        /// </summary>
        private static IWindsorContainer CreateContainer(AbstractHostingAddinDecorator host)
        {
            var prototypeHost = (ScreenArchitectPrototypeHost)host;
            if (prototypeHost._bootStrapper == null)
            {
                prototypeHost._bootStrapper = new BootStrapper(EnterpriseArchitect.Core.AddinEnvironment.Integrated);
            }
            return prototypeHost._bootStrapper.Container;
        }
    }
}
