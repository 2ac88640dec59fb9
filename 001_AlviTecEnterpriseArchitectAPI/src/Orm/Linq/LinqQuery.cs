using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;

namespace AlviTec.EnterpriseArchitect.API.Orm.Linq
{
    /// <summary>
    /// Runs one LINQ expression against a given session through NHibernate.Linq.
    /// </summary>
    public class LinqQuery<T>
    {
        private readonly Expression _expression;
        private readonly QueryOptions _options;
        private readonly Type _rootType;

        public LinqQuery(QueryOptions options, Expression expression, Type rootType)
        {
            _options = options;
            _expression = expression;
            _rootType = rootType;
        }

        public Type RootType 
        {
            get
            {
                return _rootType;
            }
        }

        public List<T> Result { get; private set; }

        public object Execute(ISession session)
        {
            // A new provider is built per call, so the query always runs on the session passed in.
            var provider = new NHibernateQueryProvider(session, _options);
            var rslt = provider.Execute(_expression);
            // Sequence results are copied into a List. Scalar results such as a count are returned
            // as they are, and Result is left unchanged.
            if (rslt is IEnumerable<T>)
            {
                Result = new List<T>(rslt as IEnumerable<T>);
                return Result;
            }
            return rslt;
        }

        /// <summary>
        /// Only valid for queries that yield a sequence. A scalar result fails the cast.
        /// </summary>
        public IEnumerable Enumerate(ISession session)
        {
            return (IEnumerable) Execute(session);
        }
    }
}
