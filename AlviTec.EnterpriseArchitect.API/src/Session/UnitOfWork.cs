using System;
using AlviTec.EnterpriseArchitect.API.Utility;
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Session
{
    /// <summary>
    /// The ambient unit of work of the calling thread, created through the factory of the
    /// connected store. Start within a started unit of work shares it.
    /// </summary>
    public static class UnitOfWork
    {
        private static readonly object CurrentUnitOfWorkKey = new object();
        private static IUnitOfWorkFactory _unitOfWorkFactory;

        public static void SetUnitOfWorkFactory(IUnitOfWorkFactory factory)
        {
            _unitOfWorkFactory = factory;
        }

        public static IUnitOfWork Start()
        {
            var current = (IUnitOfWorkImplementor)Local.Data[CurrentUnitOfWorkKey];
            if (current != null)
            {
                current.IncrementUsages();
                return current;
            }

            var factory = _unitOfWorkFactory;
            if (factory == null)
            {
                throw new InvalidOperationException("No repository is connected, so no unit of work can be started.");
            }

            var unitOfWork = factory.Create();
            Local.Data[CurrentUnitOfWorkKey] = unitOfWork;
            return unitOfWork;
        }

        public static bool IsStarted
        {
            get { return Local.Data[CurrentUnitOfWorkKey] != null; }
        }

        public static IUnitOfWork Current
        {
            get
            {
                if (!IsStarted)
                {
                    throw new InvalidOperationException("You are not in a unit of work.");
                }
                return (IUnitOfWork)Local.Data[CurrentUnitOfWorkKey];
            }
        }

        public static ISession CurrentSession
        {
            get { return Current.Session; }
        }

        public static void DisposeUnitOfWork(IUnitOfWorkImplementor unitOfWork)
        {
            // A local unit of work is never the thread's current one, so it leaves the slot alone.
            if (Local.Data[CurrentUnitOfWorkKey] == unitOfWork)
            {
                Local.Data[CurrentUnitOfWorkKey] = null;
            }
        }
    }
}
