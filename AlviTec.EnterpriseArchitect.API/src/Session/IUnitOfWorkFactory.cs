using System;
using NHibernate;
using NHibernate.Cfg;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    public interface IUnitOfWorkFactory
    {
        Configuration Configuration { get; }
        ISessionFactory SessionFactory { get; }
        /// <summary>
        /// CurrentSession has a setter, so callers can replace the factory's current session.
        /// </summary>
        ISession CurrentSession { get; set; }
        IUnitOfWork Create();
        /// <summary>
        /// Creates a local unit of work.  Calling dispose on the returned unit of work
        /// must trigger the provided disposing action to be called.
        /// </summary>
        /// <remarks>
        /// For internal purposes only.  User code should use the default unit of work created
        /// by a store connector.
        /// </remarks>
        /// <param name="disposalAction">The action to execute on disposal of the unit of work.</param>
        /// <returns>The created unit of work.</returns>
        IUnitOfWork CreateLocal(Action disposalAction);
        /// <summary>
        /// Accepts only the implementor type, so only units of work that count usages can be
        /// disposed here.
        /// </summary>
        void DisposeUnitOfWork(IUnitOfWorkImplementor adapter);
    }
}
