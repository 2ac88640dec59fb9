/*
 * Builds the designer's tree nodes from the repository: packages become PackageNode and elements
 * with the screen stereotype become ScreenNode. Each public method opens its own unit of work and
 * builds its array inside it, and FindScreens runs its query on that unit's current session.
 * GetNodes returns only the top-level packages. GetChildren returns one package's sub-packages
 * followed by its screens. GetAllNodes returns every package, then every screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using NHibernate.Criterion;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Nodes
{
    /// <summary>
    /// Reads the package tree and the screen elements of the open repository through the ORM.
    /// Node guids are the package and element guids, the same keys the model uses.
    /// </summary>
    public class RepositoryNodeStore : INodeStore
    {
        private readonly IPackageRepository _packageRepository;

        public RepositoryNodeStore(IPackageRepository packageRepository)
        {
            _packageRepository = packageRepository;
        }

        public AbstractNode[] GetNodes()
        {
            using (UnitOfWork.Start())
            {
                // ToArray runs before the unit of work is disposed, so the lazy Select reads each
                // package while the session is still open.
                return _packageRepository.FindAllPackagesWithoutParents().Select(p => CreatePackageNode(p)).ToArray();
            }
        }

        public AbstractNode[] GetChildren(AbstractNode parentNode)
        {
            using (UnitOfWork.Start())
            {
                var packages = _packageRepository.FindAllPackagesWithParentMatchingId(parentNode.Id).Select(p => CreatePackageNode(p));
                var screens = FindScreens(Restrictions.Eq("Package.Id", parentNode.Id));
                // Sub-packages always come before screens here, whatever their SortOrder values
                // are.
                return packages.Concat(screens).ToArray();
            }
        }

        public AbstractNode[] GetAllNodes()
        {
            using (UnitOfWork.Start())
            {
                var packages = _packageRepository.FindAll().Select(p => CreatePackageNode(p));
                // A null criterion drops the package filter, so screens from every package are
                // returned.
                return packages.Concat(FindScreens(null)).ToArray();
            }
        }

        /// <summary>
        /// This must be called inside an open unit of work. The list is built at once, so the
        /// caller can enumerate it later.
        /// </summary>
        private IEnumerable<AbstractNode> FindScreens(ICriterion criterion)
        {
            var criteria = DetachedCriteria.For<Element>().Add(Restrictions.Eq("Stereotype", StandardStereotypes.Screen));
            if (criterion != null)
            {
                criteria.Add(criterion);
            }
            // A null TreePosition sorts as 0. Guid.Empty is passed as the default when reading the
            // artifact tag.
            return criteria.GetExecutableCriteria(UnitOfWork.CurrentSession).List<Element>().Select(e => (AbstractNode) new ScreenNode
                {
                    Guid = e.Guid,
                    Id = e.Id,
                    ParentGuid = e.Package.Guid,
                    ParentId = e.Package.Id,
                    Name = e.Name,
                    SortOrder = e.TreePosition ?? 0,
                    ArtifactId = e.ReadTaggedValue(StandardTaggedValueNames.ArtifactId, Guid.Empty)
                }).ToList();
        }

        private static PackageNode CreatePackageNode(Package package)
        {
            // A top-level package gets ParentGuid Guid.Empty and ParentId 0.
            return new PackageNode
                {
                    Guid = package.Guid,
                    Id = package.Id,
                    ParentGuid = package.Parent == null ? Guid.Empty : package.Parent.Guid,
                    ParentId = package.Parent == null ? 0 : package.Parent.Id,
                    Name = package.Name,
                    SortOrder = package.TreePosition ?? 0
                };
        }
    }
}
