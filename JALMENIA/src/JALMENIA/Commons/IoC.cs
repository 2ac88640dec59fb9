using Castle.Windsor;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Process-wide access to the application's Windsor container.
    /// </summary>
    public static class IoC
    {
        private static IWindsorContainer _container;

        /// <summary>
        /// May be called again; the container given last is the one used.
        /// </summary>
        public static void Initialize(IWindsorContainer container)
        {
            _container = container;
        }

        public static bool IsInitialized
        {
            get { return _container != null; }
        }

        public static IWindsorContainer Container
        {
            get { return _container; }
        }

        public static T Resolve<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
