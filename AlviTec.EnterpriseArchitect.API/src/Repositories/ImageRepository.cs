using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Criterion;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    /// <summary>
    /// Repository for Image. Both lookups return null rather than throwing when nothing matches.
    /// </summary>
    public class ImageRepository : GenericRepository<Image>, IImageRepository
    {
        #region "Direct implementation methods"

        /// <summary>
        /// Matches names starting with the given text. This gives null when none match, and
        /// the first row returned when several do.
        /// </summary>
        public Image TryFindFirstWithName(string name)
        {
            return Session.CreateCriteria(typeof(Image))
                .Add(Restrictions.Like("Name", name, MatchMode.Start))
                .SetMaxResults(1)
                .UniqueResult<Image>();
        }
        #endregion

        #region ISessionBasedRepository<Image> Members

        public Image Get(int id)
        {
            return Session.Get<Image>(id);
        }
        public IList<Image> FindAll()
        {
            return Session.CreateCriteria(typeof (Image)).List<Image>();
        }

        #endregion
    }
}
