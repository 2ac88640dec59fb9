using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using AlviTec.EnterpriseArchitect.API.Models;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    /// <summary>
    /// Repository for Package. After either save, a zero Id counts as a failure.
    /// </summary>
    public class PackageRepository : GenericRepository<Package>, IPackageRepository
    {
        #region ISessionBasedRepository<Package> Members

        public override Package Save(Package entity)
        {
            base.Save(entity);

            if (entity.Id == 0)
            {
                throw Error.SavedInstanceWasNotAssignedNonZeroId<Package>();
            }

            return entity;
        }

        public override Package SaveOrUpdate(Package entity)
        {
            base.SaveOrUpdate(entity);

            if (entity.Id == 0)
            {
                throw Error.SavedInstanceWasNotAssignedNonZeroId<Package>();
            }

            return entity;
        }

        #endregion

        #region "Direct implementation methods"
        public Package Get(Guid guid)
        {
            return GetEntityByGuid(guid);
        }

        /// <summary>
        /// Returns null when no package has this id.
        /// </summary>
        public Package Get(int id)
        {
            return Session.Get<Package>(id);
        }
        public IList<Package> FindAll()
        {
            return Session.CreateCriteria(typeof (Package)).List<Package>();
        }

        /// <summary>
        /// Returns packages that do not have a Parent_ID
        /// </summary>
        /// <returns></returns>
        public IList<Package> FindAllPackagesWithoutParents()
        {
            // A root package is one with a null Parent or a Parent.Id of 0. Both forms are
            // accepted.
            return Session.CreateCriteria(typeof (Package))
                .Add(Restrictions.Or(Restrictions.IsNull("Parent"), Restrictions.Eq("Parent.Id", 0)))
                .List<Package>();
        }

        public IList<Package> FindAllPackagesWithParentMatchingId(Int32 parentPackageId)
        {
            return Session.CreateCriteria(typeof(Package))
                .Add(Restrictions.Eq("Parent.Id", parentPackageId))
                .List<Package>();
        }

        /// <summary>
        /// Returns the parent of the package with the given id if there is one, or null if there is none
        /// </summary>
        /// <param name="childPackageId"></param>
        /// <returns></returns>
        public Package GetParentForPackage(int childPackageId)
        {
            // Finds the package whose Children contain the given id through an inner join. The
            // distinct transformer collapses repeated rows for the same parent before
            // UniqueResult. The result is null when the package has no parent.
            return Session.CreateCriteria(typeof (Package))
                .CreateAlias("Children", "child", NHibernate.SqlCommand.JoinType.InnerJoin)
                .Add(Restrictions.Eq("child.Id", childPackageId))
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .UniqueResult<Package>();
        }

        /// <summary>
        /// This is an extra query we run to cache elements into NH that are in the package.
        /// If we don't do this then you end up hitting the DB many times to find the element
        /// that may be inside this package for an NH relationship.
        /// </summary>
        /// <param name="package"></param>
        public Element GetElementForPackage(Package package)
        {
            // The element is matched through the package's Guid. The result is null when no
            // element shares it.
            return
                Session.CreateCriteria(typeof (Element)).Add(Restrictions.Eq("Guid", package.Guid)).UniqueResult
                    <Element>();
        }

        #endregion
    }
}
