using System;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;

namespace AlviTec.EnterpriseArchitect.API.Orm.Linq
{
    /// <summary>
    /// The session is obtained per Execute call, not at construction, so each query uses the
    /// session current at that moment.
    /// </summary>
    public class QueryProvider<T> : QueryProvider
    {
        private readonly QueryOptions _options;
        private readonly Func<ISession> _sessionFunc;

        /// <summary>
        /// Both arguments are required, and null throws ArgumentNullException. The query root type
        /// is always T.
        /// </summary>
        public QueryProvider(QueryOptions options, Func<ISession> sessionFunc)
        {
            if (options == null)
            { 
                throw new ArgumentNullException("options"); 
            }

            if (sessionFunc == null)
            {
                throw new ArgumentNullException("sessionFunc");
            }
            _options = options;
            _sessionFunc = sessionFunc;
        }

        public override object Execute(Expression expression)
        {
            var query = new LinqQuery<T>(_options, expression, typeof(T));

            var session = _sessionFunc.Invoke();
            return query.Execute(session);
        }
    }
}
