/*
 * Each method builds a fresh exception with its message filled in and returns it without throwing
 * it, so the caller writes the throw where the rule is broken.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API
{
    /// <summary>
    /// The exceptions the API throws for broken rules; callers throw what these return.
    /// </summary>
    public static class Error
    {
        public static Exception UnsupportedConnectiontype(DbType type)
        {
            return new NotSupportedException(string.Format("The database type {0} is not supported.", type));
        }

        public static Exception ElementWasNotAssignedParentOrPackage()
        {
            return new InvalidOperationException("The element was assigned neither a parent element nor a package.");
        }

        public static Exception SavedInstanceWasNotAssignedNonZeroId<T>()
        {
            // Only the short type name is used, without its namespace; for T being Requirement the
            // message reads "The saved Requirement was not assigned a non-zero id."
            return new InvalidOperationException(string.Format("The saved {0} was not assigned a non-zero id.", typeof(T).Name));
        }
    }
}
