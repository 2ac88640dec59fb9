using System;
using System.Data;
using AlviTec.EnterpriseArchitect.API.Orm;
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    /// <summary>
    /// The common part of the unit of work adapters. Each nested UnitOfWork.Start adds a usage;
    /// disposing through IDisposable takes one away, and the last one disposes the unit of work.
    /// </summary>
    public abstract class AbstractUnitOfWorkImplementor : IUnitOfWorkImplementor
    {
        protected readonly IUnitOfWorkFactory _factory;
        protected readonly ISession _session;
        private int _usages = 1;

        protected AbstractUnitOfWorkImplementor(IUnitOfWorkFactory factory, ISession session)
        {
            _factory = factory;
            _session = session;
        }

        public void IncrementUsages()
        {
            _usages++;
        }

        void IDisposable.Dispose()
        {
            if (--_usages == 0)
            {
                Dispose();
            }
        }

        public abstract void Dispose();

        public void Flush()
        {
            _session.Flush();
        }

        public bool IsInActiveTransaction
        {
            get
            {
                var transaction = _session.GetCurrentTransaction();
                return transaction != null && transaction.IsActive;
            }
        }

        public IGenericTransaction BeginTransaction()
        {
            return new GenericTransaction(_session.BeginTransaction());
        }

        public IGenericTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return new GenericTransaction(_session.BeginTransaction(isolationLevel));
        }

        public void TransactionalFlush()
        {
            TransactionalFlush(IsolationLevel.ReadCommitted);
        }

        public void TransactionalFlush(IsolationLevel isolationLevel)
        {
            // The commit flushes the session; a failed commit is rolled back and rethrown.
            using (IGenericTransaction transaction = BeginTransaction(isolationLevel))
            {
                try
                {
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        public ISession Session
        {
            get { return _session; }
        }
    }
}
