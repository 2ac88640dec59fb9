using System;

namespace AlviTec.EnterpriseArchitect.API.Orm
{
    /// <summary>
    /// Returned by BeginTransaction. It is IDisposable, so use a using block to release it even if
    /// Commit throws.
    /// </summary>
    public interface IGenericTransaction : IDisposable
    {
        /// <summary>
        /// Commits the current transaction if the current session is active.  If there is no
        /// NHibernate session, or there is no current transaction, nothing happens.
        /// </summary>
        void Commit();

        /// <summary>
        /// Aborts the current transaction if the current session is active.  The effect is
        /// to roll the session back to a pristine (untouched) state.
        /// </summary>
        void Rollback();
    }
}
