/*
 * Finds every connector whose Start or End is the given element, running a detached criteria on
 * the current session.
 */
using System.Collections.Generic;
using NHibernate.Criterion;
using AlviTec.EnterpriseArchitect.API.Models;

namespace AlviTec.EnterpriseArchitect.API.Repositories {
    public class ConnectorRepository : GenericRepository<Connector>, IConnectorRepository
    {
        public IList<Connector> GetConnectorsForElement(Element element) {
            var criteria = DetachedCriteria.For<Connector>()
                .Add(Restrictions.Or(
                Restrictions.Eq("Start", element),
                Restrictions.Eq("End", element)));

            // The detached criteria is bound to the session only here, at execution time.
            return criteria.GetExecutableCriteria(Session).List<Connector>();
            
        }
    }
}
