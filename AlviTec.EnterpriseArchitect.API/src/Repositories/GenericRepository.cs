/*
 * Base repository giving typed lookup, counting, reporting and persistence for entity type T over
 * the session returned by UnitOfWork.CurrentSession. Count and Exists without arguments pass null
 * criteria through RepositoryHelper, and Exists is derived from the row count. Save and
 * SaveOrUpdate wrap duplicate-identifier failures in an exception with guidance about the Jet
 * version setting.
 */
using System;
using System.Collections.Generic;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using AlviTec.EnterpriseArchitect.API.Session;
using AlviTec.EnterpriseArchitect.API.Utility;

namespace AlviTec.EnterpriseArchitect.API.Repositories {
    public abstract class GenericRepository<T> {
        protected virtual ISession Session {
            get { return UnitOfWork.CurrentSession; }
        }

        /// <summary>
        /// UniqueResult returns the single match, or the default for T when none; more than one
        /// entity with the same Guid makes NHibernate throw.
        /// </summary>
        protected virtual T GetEntityByGuid(Guid guid) {
            ICriteria criteria = Session.CreateCriteria(typeof (T))
                .Add(Restrictions.Eq("Guid", guid));

            return criteria.UniqueResult<T>();
        }

        /// <summary>
        /// AliasToBeanResultTransformer copies each projected alias onto the same-named property of
        /// TProjection, so the criteria's aliases must match that type.
        /// </summary>
        public IList<TProjection> Report<TProjection>(DetachedCriteria criteria) {
            return criteria.GetExecutableCriteria(Session).SetResultTransformer(
                new NHibernate.Transform.AliasToBeanResultTransformer(typeof (TProjection)))
                .List<TProjection>();
        }

        /// <summary>
        /// A row-count projection replaces whatever projection the criteria had, and the result is
        /// converted to long whatever numeric type the provider returns.
        /// </summary>
        public virtual long Count(DetachedCriteria criteria) {
            ICriteria c = RepositoryHelper<T>.GetExecutableCriteria(Session, criteria, null);
            c.SetProjection(Projections.RowCount());

            object result = c.UniqueResult();
            return Convert.ToInt64(result);
        }

        public virtual long Count() {
            return Count(null);
        }

        public virtual bool Exists(DetachedCriteria criteria) {
            // Any non-zero count counts as existing; for example, a count of 3 gives true.
            return (0 != Count(criteria));
        }

        public virtual bool Exists() {
            return Exists(null);
        }

        /// <summary>
        /// NonUniqueObjectException means two objects in the session share an identifier; it is
        /// rethrown with advice on the Jet version setting, keeping the original as the inner
        /// exception.
        /// </summary>
        public virtual T Save(T entity) {
            try {
                Session.Save(entity);
                return entity;
            }
            catch (NonUniqueObjectException ex) {
                throw new Exception(
                    "More then one entity was assigned the same unique id, if using an EAP file please review your Jet Version (in Tools->Options) and consider changing it to a different mode",
                    ex);
            }
        }

        public virtual T SaveOrUpdate(T entity) {
            try {
                Session.SaveOrUpdate(entity);
                return entity;
            }
            catch (NonUniqueObjectException ex) {
                throw new Exception(
                    "More then one entity was assigned the same unique id, if using an EAP file please review your Jet Version (in Tools->Options) and consider changing it to a different mode",
                    ex);
            }
        }

        public virtual void Update(T entity) {
            Session.Update(entity);
        }

        public virtual void Delete(T entity) {
            Session.Delete(entity);
        }
    }
}
