using System;
using System.Data;
using AlviTec.EnterpriseArchitect.API.Orm;
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    public interface IUnitOfWork : IDisposable
    {
        // Commits all outstanding changes, creating a new transaction if needed.
        void Flush();
        bool IsInActiveTransaction { get; }
        IGenericTransaction BeginTransaction();
        /// <summary>
        /// Overloads take an explicit isolation level. The plain forms leave the level to the
        /// implementation.
        /// </summary>
        IGenericTransaction BeginTransaction(IsolationLevel isolationLevel);
        /// <remarks>
        /// Flushes the session if an unmanaged transaction is active.
        /// </remarks>
        void TransactionalFlush();
        void TransactionalFlush(IsolationLevel isolationLevel);

        /// <summary>
        /// The raw NHibernate session, for queries this interface does not cover.
        /// </summary>
        ISession Session { get; }
    }
}
