using System;
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    /// <summary>
    /// Implements the unit of work adapter for "local unit of work" scenarios, for example, in automated tests.
    /// After disposing the unit of work and its NH session it invokes the given disposal action.
    /// </summary>
    public class LocalUnitOfWorkImplementor : AbstractUnitOfWorkImplementor
    {
        /// <summary>
        /// The action is optional. Null means nothing extra runs on disposal.
        /// </summary>
        private readonly Action _disposalAction;

        public LocalUnitOfWorkImplementor(IUnitOfWorkFactory factory, ISession session, Action disposalAction) : base(factory, session)
        {
            _disposalAction = disposalAction;
        }

        /// <summary>
        /// Disposes the current unit of work, clears the NH session
        /// </summary>
        public override void Dispose()
        {
            // Uses the same order as the global implementor. The disposal action runs last, after
            // the session is already closed.
            _factory.DisposeUnitOfWork(this);
            _session.Dispose();

            if (_disposalAction != null)
            {
                _disposalAction();
            }
        }
    }
}
