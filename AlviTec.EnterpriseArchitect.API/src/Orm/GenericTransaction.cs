/*
 * Wraps an NHibernate ITransaction behind IGenericTransaction, passing Commit, Rollback and
 * Dispose straight to the wrapped transaction with no added logic.
 */
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Orm
{
    public class GenericTransaction : IGenericTransaction
    {
        private readonly ITransaction _transaction;

        public GenericTransaction(ITransaction transaction)
        {
            _transaction = transaction;
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.Rollback();
        }

        public void Dispose()
        {
            _transaction.Dispose();
        }
    }
}
