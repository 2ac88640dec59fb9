/*
 * Lets LINQ queries be built without a session and run later on one. A new Query<T> holds a
 * constant of itself as its expression, and LINQ operators call CreateQuery to wrap that tree.
 * Enumerating or calling Execute hands the finished tree to LinqQuery<T>, which swaps the
 * self-constant for NHibernate's queryable on the session the function returns at that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;

namespace AlviTec.EnterpriseArchitect.API.Orm.Linq
{
    public class QueryProvider<T> : IQueryProvider
    {
        private readonly Func<ISession> _sessionFunc;

        /// <summary>
        /// The session function is required, and null throws ArgumentNullException. The query
        /// root type is always T.
        /// </summary>
        public QueryProvider(Func<ISession> sessionFunc)
        {
            if (sessionFunc == null)
            {
                throw new ArgumentNullException("sessionFunc");
            }
            _sessionFunc = sessionFunc;
        }

        public object Execute(Expression expression)
        {
            var query = new LinqQuery<T>(expression, typeof(T));

            // The function is invoked on each execution rather than once in the constructor, so
            // each query runs on whichever session the function returns at that time.
            var session = _sessionFunc.Invoke();
            return query.Execute(session);
        }

        public TResult Execute<TResult>(Expression expression)
        {
            // Scalar operators such as Count land here; the cast unboxes whatever LinqQuery
            // returned.
            return (TResult)Execute(expression);
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new Query<TElement>(this, expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
            // Takes the first generic argument of the expression type, for example Element from
            // IQueryable<Element>; a non-generic expression type makes the indexing throw
            // IndexOutOfRangeException.
            var elementType = expression.Type.GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(Query<>).MakeGenericType(elementType), this, expression);
        }
    }

    /// <summary>
    /// A deferred query over a provider; a new one is its own root.
    /// </summary>
    public class Query<T> : IOrderedQueryable<T>
    {
        public Query(IQueryProvider provider)
        {
            Provider = provider;
            Expression = Expression.Constant(this);
        }

        public Query(IQueryProvider provider, Expression expression)
        {
            Provider = provider;
            Expression = expression;
        }

        public Expression Expression { get; private set; }
        public IQueryProvider Provider { get; private set; }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Provider.Execute(Expression)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
