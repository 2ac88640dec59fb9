/*
 * Builds NHibernate ICriteria for entity type T, either from a detached criteria bound to a
 * session or from an array of criterions. Any given orders are appended in array order.
 */
using NHibernate;
using NHibernate.Criterion;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public class RepositoryHelper<T>
    {
        public static ICriteria GetExecutableCriteria(ISession session, DetachedCriteria criteria, Order[] orders)
        {
            ICriteria nhcriteria;
            if (criteria != null)
            {
                nhcriteria = criteria.GetExecutableCriteria(session);
            }
            else
            {
                // A null detached criteria yields an unfiltered query over all T.
                nhcriteria = session.CreateCriteria(typeof (T));
            }
            if (orders != null)
            {
                foreach (Order order in orders)
                {
                    nhcriteria.AddOrder(order);
                }
            }
            return nhcriteria;
        }

        public static ICriteria CreateCriteriaFromArray(ISession session, ICriterion[] criteria, Order[] orders)
        {
            ICriteria nhcriteria = session.CreateCriteria(typeof (T));
            // Null entries are skipped, but the array itself must be non-null or the foreach
            // throws.
            foreach (ICriterion criterion in criteria)
            {
                if (criterion != null)
                {
                    nhcriteria.Add(criterion);
                }
            }
            if (orders != null)
            {
                foreach (Order order in orders)
                {
                    nhcriteria.AddOrder(order);
                }
            }
            return nhcriteria;
        }
    }
}
