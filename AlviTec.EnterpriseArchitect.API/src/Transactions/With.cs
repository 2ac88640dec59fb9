using System;
using System.Data;
using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Session;

namespace AlviTec.EnterpriseArchitect.API.Transactions
{
    /// <summary>
    /// A static class with methods that can used as a neat concise way to wrap a piece of code in a Unit Of Work
    /// and a transaction.
    /// E.G.
    /// With.Transaction(() => {
    ///   pkg.SaveOrUpdate(e);
    ///});
    /// This saves the entity using a transaction and unit of work session, but
    /// the unit of work and transaction don't have to be explicitly referenced.
    /// </summary>
    public static class With
    {
        /// <summary>
        /// Starts a new unit of work, and within that unit of work establishes a transaction if required
        /// and then calls the delegate method before committing any transaction.
        /// </summary>
        /// <param name="level">The isolation level that shoud be used when a new transaction is started, otherwise ignored.</param>
        /// <param name="transactional">the actual transactional method to be run in a transaction and unit of work, if they are required.</param>
        public static void Transaction(IsolationLevel level, Action transactional)
        {
            // The unit of work is disposed whether the delegate returns or throws.
            using (var unitOfWork = UnitOfWork.Start())
            {
                Transaction(level, unitOfWork, transactional);
            }
        }
        /// <summary>
        /// Establishes a transaction if required and then calls the delegate method before committing any transaction.
        /// </summary>
        /// <param name="level">The isolation level that shoud be used when a new transaction is started, otherwise ignored.</param>
        /// <param name="unitOfwork">The non-null current unit of work.</param>
        /// <param name="transactional">the actual transactional method to be run in a transaction and unit of work, if they are required.</param>
        public static void Transaction(IsolationLevel level, IUnitOfWork unitOfwork, Action transactional)
        {
            // If a transaction is already active, the delegate joins it. The level is ignored, and
            // commit or rollback is left to whoever opened that transaction.
            if (unitOfwork.IsInActiveTransaction)
            {
                transactional();
                return;
            }
            using (IGenericTransaction transaction = unitOfwork.BeginTransaction(level))
            {
                // Commit happens only after the delegate completes. Any exception rolls back, then
                // "throw;" rethrows the original with its stack trace.
                try
                {
                    transactional();
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }
        /// <summary>
        /// Start a new unit of work and a new transaction with an isolation level read committed (default) if required,
        /// then calls the delegate method before committing any transaction.
        /// </summary>
        /// <param name="transactional">the actual transactional method to be run in a transaction and unit of work, if they are required.</param>
        public static void Transaction(Action transactional)
        {
            // ReadCommitted is the level used when none is given.
            Transaction(IsolationLevel.ReadCommitted, transactional);
        }
    }
}
