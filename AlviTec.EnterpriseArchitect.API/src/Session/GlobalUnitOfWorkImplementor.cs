using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    /// <summary>
    /// Implements the unit of work adapter whose session is the factory's current session.
    /// </summary>
    public class GlobalUnitOfWorkImplementor : AbstractUnitOfWorkImplementor
    {
        public GlobalUnitOfWorkImplementor(IUnitOfWorkFactory factory, ISession session) : base(factory, session)
        {
        }

        /// <summary>
        /// Disposes the current unit of work, clears the NH session
        /// </summary>
        public override void Dispose()
        {
            // The factory clears its current session before the session is disposed. This way
            // CurrentSession never returns a disposed session.
            _factory.DisposeUnitOfWork(this);
            _session.Dispose();
        }
    }
}
