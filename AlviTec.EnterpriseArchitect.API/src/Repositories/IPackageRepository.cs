/*
 * Persistence and query contract for Package entities, looked up by Guid or numeric id. Besides
 * criteria-based counting, existence checks and projection reports, it walks the package tree:
 * top-level packages without parents, children of a parent id, and a package's parent.
 */
using System;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Criterion;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public interface IPackageRepository
    {
    	long Count(DetachedCriteria criteria);
    	long Count();
    	bool Exists(DetachedCriteria criteria);
    	bool Exists();
    	Package Save(Package package);
    	Package SaveOrUpdate(Package package);
    	void Update(Package package);
    	void Delete(Package package);
    	Package Get(Guid guid);
        Package Get(int packageId);
        IList<Package> FindAll();
        IList<Package> FindAllPackagesWithoutParents();
        IList<Package> FindAllPackagesWithParentMatchingId(int parentPackageId);
        IList<TProjection> Report<TProjection>(DetachedCriteria criteria);
        Package GetParentForPackage(int packageId);
        /// <summary>
        /// Returns the Element that goes with a package; IProject exposes the same lookup.
        /// </summary>
        Element GetElementForPackage(Package package);
    }
}
