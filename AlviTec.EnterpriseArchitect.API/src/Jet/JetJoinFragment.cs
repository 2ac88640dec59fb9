/*
 * Rejects full outer joins with NotSupportedException before any join text is added, and hands
 * every other join type unchanged to NHibernate's ANSI join fragment.
 */
using System;
using NHibernate.SqlCommand;

namespace AlviTec.EnterpriseArchitect.API.Jet
{
    public class JetJoinFragment : ANSIJoinFragment
    {
        public override void AddJoin(string tableName, string alias, string[] fkColumns, string[] pkColumns, JoinType joinType)
        {
            if (joinType == JoinType.FullJoin)
            {
                throw new NotSupportedException("The FULL JOIN is not supported by Jet database engine.");
            }

            base.AddJoin(tableName, alias, fkColumns, pkColumns, joinType);
        }
    }
}
