/*
 * Runs a stored LINQ expression tree against an NHibernate session. Execute takes the session's
 * own queryable, swaps every Query<T> constant in the tree for that queryable's expression, and
 * lets NHibernate's provider run the result. Sequences are copied into Result, while other values,
 * such as a count, come back as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;

namespace AlviTec.EnterpriseArchitect.API.Orm.Linq
{
    public class LinqQuery<T>
    {
        private readonly Expression _expression;
        private readonly Type _rootType;

        public LinqQuery(Expression expression, Type rootType)
        {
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
            // A new queryable is built per call, so the query always runs on the session passed in;
            // the expression's own root is swapped for it.
            var source = session.Query<T>();
            var rslt = source.Provider.Execute(new RootReplacer(source.Expression).Visit(_expression));
            if (rslt is IEnumerable<T>)
            {
                // Copying into a list enumerates every row at once, inside this call; a scalar
                // result leaves Result as it was.
                Result = new List<T>(rslt as IEnumerable<T>);
                return Result;
            }
            return rslt;
        }

        public IEnumerable Enumerate(ISession session)
        {
            // Expects a sequence; a scalar result makes this cast throw InvalidCastException.
            return (IEnumerable) Execute(session);
        }

        private class RootReplacer : ExpressionVisitor
        {
            private readonly Expression _root;

            public RootReplacer(Expression root)
            {
                _root = root;
            }

            protected override Expression VisitConstant(ConstantExpression node)
            {
                return node.Value is Query<T> ? _root : node;
            }
        }
    }
}
