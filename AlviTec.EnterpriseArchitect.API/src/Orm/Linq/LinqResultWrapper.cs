/*
 * Defers a LINQ query until enumeration, then runs it on the current unit of work's session. Each
 * GetEnumerator call builds and executes the query anew and replaces the cached list, so
 * enumerating twice executes the query twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using AlviTec.EnterpriseArchitect.API.Session;

namespace AlviTec.EnterpriseArchitect.API.Orm.Linq
{
    public class LinqResultWrapper<T> : IEnumerable<T>
    {
        private readonly Expression _expression;
        private readonly Type _rootType;
        private IList<T> _list;

        public LinqResultWrapper(Expression expression, Type rootType)
        {
            _rootType = rootType;
            _expression = expression;
        }

        public IEnumerator<T> GetEnumerator()
        {
            Populate();
            return _list.GetEnumerator();
        }

        private void Populate()
        {
            var query = new LinqQuery<T>(_expression, _rootType);

            // This check runs before any session is touched; enumerating outside a started unit of
            // work throws instead of running the query.
            if (!UnitOfWork.IsStarted)
            {
                throw new Exception("You must be in a unit of work before the results can be populated");
            }

            query.Execute(UnitOfWork.CurrentSession);
            _list = query.Result;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            Populate();
            return _list.GetEnumerator();
        }
    }
}
