using System;
using NHibernate;
using NHibernate.Cfg;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    public class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        /// <summary>
        /// This field is static, so every factory instance and every thread share one current
        /// session.
        /// </summary>
        private static ISession _currentSession;
        private readonly Configuration _configuration;
        private readonly ISessionFactory _sessionFactory;

        public UnitOfWorkFactory(Configuration configuration, ISessionFactory sessionFactory)
        {
            if (null == configuration)
            {
                throw new ArgumentNullException("configuration");
            }
            if (null == sessionFactory)
            {
                throw new ArgumentNullException("sessionFactory");
            }
            _configuration = configuration;
            _sessionFactory = sessionFactory;
        }

        /// <summary>
        /// Returns the internal hibernate configuration instance.
        /// </summary>
        public Configuration Configuration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Returns the internal hibernate session factory instance.
        /// </summary>
        public ISessionFactory SessionFactory
        {
            get { return _sessionFactory; }
        }

        public ISession CurrentSession
        {
            get
            {
                // Outside a unit of work this throws rather than returning null.
                if (null == _currentSession)
                {
                    throw new InvalidOperationException("You are not in a unit of work.");
                }
                return _currentSession;
            }
            set { _currentSession = value; }
        }

        public IUnitOfWork Create()
        {
            ISession session = CreateSession();
            // With FlushMode.Commit, changes reach the database on commit or an explicit flush,
            // not before each query.
            session.FlushMode = FlushMode.Commit;
            // Only global units of work publish their session as the current one.
            _currentSession = session;
            return new GlobalUnitOfWorkImplementor(this, session);
        }

        /// <summary>
        /// Allows creation of a local unit of work to be disposed after completion (useful for e.g. unit testing).
        /// It's essentially the same as GlobalUnitOfWorkImplementor, but after disposing the implementor, it will
        /// invoke the provided action, for example, to bind the implementor to the unit of work static reference
        /// </summary>
        public IUnitOfWork CreateLocal(Action disposalAction)
        {
            // A local session is never set as the current session.
            ISession session = CreateSession();
            session.FlushMode = FlushMode.Commit;
            return new LocalUnitOfWorkImplementor(this, session, disposalAction);
        }

        public void DisposeUnitOfWork(IUnitOfWorkImplementor adapter)
        {
            // The current session is cleared before UnitOfWork is told about the disposal, and only
            // when it is this unit of work's, so a local unit of work leaves a global one's session.
            if (_currentSession == adapter.Session)
            {
                _currentSession = null;
            }
            UnitOfWork.DisposeUnitOfWork(adapter);
        }

        private ISession CreateSession()
        {
            return SessionFactory.OpenSession();
        }
    }
}
