/*
 * Maps Enterprise Architect packages onto Package objects and writes changes back. Reads start
 * from the repository's model roots or from a GUID or numeric id lookup. PreparePackage fills each
 * Package and gives it a Parent and a delegate that loads its child Packages from the repository.
 * Save renames a package and creates EA packages for any children without an InternalKey. Delete
 * removes a package from its parent's collection or from the model list. Both raise the static
 * Package events that StoreRepositorySynchronizer listens to, and lists are ordered by sort order
 * and name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Castle.Core.Logging;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Castle.Windsor;
using AlviTec.EnterpriseArchitect.API;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    public class PackageStore
    {
        private readonly IWindsorContainer _container;
        private readonly IEnterpriseArchitectLink _link;
        private ILogger _logger = NullLogger.Instance;

        public PackageStore(IWindsorContainer container, IEnterpriseArchitectLink link)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            _container = container;
            _link = link;
        }

        public ILogger Logger
        {
            get { return _logger ?? (_logger = NullLogger.Instance); }
            set { _logger = value; }
        }

        public Package FirstPackage
        {
            get
            {
                // Takes the model at position 0 of Repository.Models and gives it no parent.
                EA.Package eaPackage = (EA.Package) _link.Repository.Models.GetAt(0);
                return CreatePackage(eaPackage, null);
            }
        }

        public List<Package> GetPackages()
        {
            var packages = new List<Package>();
            // Each model root becomes a Package with no parent, and the list is then ordered by
            // GetSortableName.
            foreach (EA.Package eaPackage in _link.Repository.Models)
            {
                packages.Add(CreatePackage(eaPackage, null));
            }
            SortPackages(packages);
            return packages;
        }

        /// <summary>
        /// Returns null when no package has the GUID.
        /// </summary>
        public Package GetPackage(Guid packageId)
        {
             var eaPackage = GetPackageByGuid(packageId);
             if (eaPackage == null)
             {
                 return null;
             }
             
             return CreatePackage(eaPackage, null);
        } 

        public Package GetPackage(int packageId)
        {
            var eaPackage = _link.Repository.GetPackageByID(packageId);
            return CreatePackage(eaPackage, null);
        }

        /// <summary>
        /// Save needs a package whose InternalKey is a Guid matching an EA package.
        /// </summary>
        public void Save(Package package)
        {
            EA.Package eaPackage = GetPackageByGuid((Guid) package.InternalKey);
            string oldName;
            // Only a changed name is written. A failed Update throws before OnRenamed is raised,
            // so listeners never get a rename that was not stored.
            if (eaPackage.Name != package.Name)
            {
                oldName = eaPackage.Name;

                eaPackage.Name = package.Name;
                if (!eaPackage.Update())
                {
                    throw new ApplicationException(string.Format("failed to rename package \"{0}\" to \"{1}\"", oldName, package.Name));
                }
                Package.OnRenamed(this, oldName, package);
            }


            // Children that already have an InternalKey are skipped, and only children with a null
            // key are created under this package. The children's own names and sub-packages are
            // not saved here.
            foreach (var childPackage in package.Packages )
            {
                if (childPackage.InternalKey == null)
                {
            
                    EA.Package childEAPackage = (EA.Package) eaPackage.Packages.AddNew(childPackage.Name, "Package");
                    childEAPackage.Flags = "VICON=3;";
                    // PreparePackage runs only after a successful Update, giving the child its
                    // GUID, tree position, id and this package as Parent; OnAdded is then raised.
                    // A failed Update throws and ends the loop, so later new children are not
                    // created.
                    if (childEAPackage.Update())
                    {
                        PreparePackage(childPackage, childEAPackage, package);
                        Package.OnAdded(this, childPackage);
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("failed to persist package \"{0}\"", childPackage.Name));
                    }
                }
                
            }
        }

        /// <summary>
        /// Delete needs a package with an InternalKey. Afterwards the key is set back to null, so a
        /// second Delete of the same object throws.
        /// </summary>
        public void Delete(Package package)
        {
            if (package.InternalKey == null)
            {
                throw new ApplicationException("Can not delete package with no internal _key");
            }

            EA.Package eaPackage = GetPackageByGuid((Guid) package.InternalKey);
            // ParentID 0 marks a model root, which lives in Repository.Models. Any other package
            // is located by position in its parent's Packages collection and deleted there.
            if (eaPackage.ParentID == 0)
            {
                short index = IndexOfPackage(_link.Repository.Models, eaPackage);
                _link.Repository.Models.DeleteAt(index, true);
            }
            else
            {
                EA.Package parentPackage = _link.Repository.GetPackageByID(eaPackage.ParentID);
                short index = IndexOfPackage(parentPackage.Packages, eaPackage);
                parentPackage.Packages.DeleteAt(index, true);
            }
            Package.OnRemoved(this, package);
            package.InternalKey = null;
        }

        private Package CreatePackage(EA.Package eaPackage, Package parent)
        {
            var package = new Package();
            PreparePackage(package, eaPackage, parent);
  
            return package;
        }

        /// <summary>
        /// Fills the name, the GUID parsed from PackageGUID, TreePos as SortOrder and the numeric
        /// id. Packages always gets a delegate that calls GetPackagesForPackage.
        /// </summary>
        private void PreparePackage(Package package, EA.Package eaPackage, Package parent)
        {
            package.Name = eaPackage.Name;
            package.InternalKey = new Guid(eaPackage.PackageGUID);
            package.SortOrder = eaPackage.TreePos;

            package.PackageId = eaPackage.PackageID;

            // A model root or a supplied parent is set as Parent directly, so roots get null.
            // Otherwise Parent is given a delegate that fetches the parent by ParentID.
            if (eaPackage.ParentID == 0 ||
                parent != null)
            {
                package.SetProperty("Parent", parent);
            }
            else
            {
                package.SetProperty<Package>("Parent", () => GetPackage(eaPackage.ParentID));
            }
            
            package.SetProperty<IList<Package>>("Packages", () => GetPackagesForPackage(package));
        }

        /// <summary>
        /// Looks the parent up again by GUID, so children reflect the repository at call time. An
        /// unknown GUID yields an empty list.
        /// </summary>
        private List<Package> GetPackagesForPackage(Package parentPackage)
        {
            var packages = new List<Package>();
            EA.Package eaPackage = GetPackageByGuid((Guid) parentPackage.InternalKey);
            if (eaPackage != null)
            {
                foreach (EA.Package childPackage in eaPackage.Packages)
                {
                    packages.Add(CreatePackage(childPackage, parentPackage));
                }
            }
            
            SortPackages(packages);
            return packages;
        }

        private EA.Package GetPackageByGuid(Guid id)
        {
            return _link.Repository.GetPackageByGuid(id.FormatAsRegistryGuid());
        }

        /// <summary>
        /// Matches by PackageGUID and counts positions from 0, returning -1 when no package
        /// matches. The result is a short because DeleteAt takes its index as one.
        /// </summary>
        private short IndexOfPackage(IEnumerable collection, EA.Package package)
        {
            short index = 0;
            foreach (EA.Package candidate in collection)
            {
                if (candidate.PackageGUID == package.PackageGUID)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        private void SortPackages(List<Package> packages)
        {
            // Sorting compares strings, not numbers. SortOrder 2 named "B" gives "2-B" and
            // SortOrder 10 named "A" gives "10-A", which sorts first because "1" precedes "2";
            // equal sort orders fall back to name order.
            packages.Sort((x, y) => GetSortableName(x).CompareTo(GetSortableName(y)));
        }

        private string GetSortableName(Package package)
        {
            return string.Format("{0}-{1}", package.SortOrder, package.Name);
        }
    }
}
