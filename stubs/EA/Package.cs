// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace EA
{
    /// <summary>
    /// A row of t_package. A package from AddNew is inserted by its first Update.
    /// </summary>
    public class Package
    {
        private const string Select = "SELECT package_id, ea_guid, name, parent_id, tpos, packageflags FROM t_package WHERE ";

        private readonly Repository _repository;

        internal Package(Repository repository, string name, int parentId)
        {
            _repository = repository;
            PackageGUID = Repository.NewGuid();
            Name = name;
            ParentID = parentId;
        }

        private Package(Repository repository, object[] row)
        {
            _repository = repository;
            PackageID = Repository.Int(row[0]);
            PackageGUID = Repository.Text(row[1]);
            Name = Repository.Text(row[2]);
            ParentID = Repository.Int(row[3]);
            TreePos = Repository.Int(row[4]);
            Flags = Repository.Text(row[5]);
        }

        public int PackageID { get; private set; }

        public string PackageGUID { get; }

        public string Name { get; set; }

        public int ParentID { get; }

        public int TreePos { get; }

        public string Flags { get; set; }

        /// <summary>
        /// The child packages. AddNew(name, "Package") gives an unsaved child package.
        /// </summary>
        public Collection Packages
        {
            get
            {
                return new Collection(
                    () => PackageID == 0 ? new List<object>() : Load(_repository, PackageID),
                    (name, type) => new Package(_repository, name, SavedId()),
                    item => Delete(_repository, ((Package)item).PackageID));
            }
        }

        /// <summary>
        /// The package's diagrams. AddNew(name, type) gives an unsaved diagram.
        /// </summary>
        public Collection Diagrams
        {
            get
            {
                return new Collection(
                    () => PackageID == 0 ? new List<object>() : Diagram.Load(_repository, PackageID),
                    (name, type) => new Diagram(_repository, SavedId(), name, type),
                    item => Diagram.Delete(_repository, ((Diagram)item).DiagramID));
            }
        }

        /// <summary>
        /// Inserts the package on its first call and updates Name and Flags afterwards. False, with
        /// GetLastError set, when the database refuses.
        /// </summary>
        public bool Update()
        {
            try
            {
                if (PackageID == 0)
                {
                    PackageID = _repository.Insert(
                        "INSERT INTO t_package (name, parent_id, ea_guid, tpos, packageflags) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        "package_id", Name, ParentID, PackageGUID, TreePos, Flags);
                }
                else
                {
                    _repository.Run(
                        "UPDATE t_package SET name = @p0, packageflags = @p1, modifieddate = CURRENT_TIMESTAMP WHERE package_id = @p2",
                        Name, Flags, PackageID);
                }
                return true;
            }
            catch (DbException ex)
            {
                _repository.SetLastError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The children of parentId (0 for the roots) in tree order.
        /// </summary>
        internal static List<object> Load(Repository repository, int parentId)
        {
            return Load(repository, "parent_id = @p0 ORDER BY COALESCE(tpos, 0), package_id", parentId);
        }

        internal static List<object> Load(Repository repository, string where, object value)
        {
            var packages = new List<object>();
            foreach (object[] row in repository.Rows(Select + where, value))
            {
                packages.Add(new Package(repository, row));
            }
            return packages;
        }

        /// <summary>
        /// Deletes the package with its sub-packages, their diagrams and their elements (with the
        /// element's own rows).
        /// </summary>
        internal static void Delete(Repository repository, int packageId)
        {
            foreach (object[] row in repository.Rows("SELECT package_id FROM t_package WHERE parent_id = @p0", packageId))
            {
                Delete(repository, Repository.Int(row[0]));
            }
            foreach (object[] row in repository.Rows("SELECT diagram_id FROM t_diagram WHERE package_id = @p0", packageId))
            {
                Diagram.Delete(repository, Repository.Int(row[0]));
            }

            const string elements = "(SELECT object_id FROM t_object WHERE package_id = @p0)";
            repository.Run("DELETE FROM t_connector WHERE start_object_id IN " + elements + " OR end_object_id IN " + elements, packageId);
            foreach (string table in new[] { "t_objectproperties", "t_objectconstraint", "t_objectscenarios", "t_objectrequires", "t_diagramobjects" })
            {
                repository.Run("DELETE FROM " + table + " WHERE object_id IN " + elements, packageId);
            }
            repository.Run("DELETE FROM t_object WHERE package_id = @p0", packageId);
            repository.Run("DELETE FROM t_package WHERE package_id = @p0", packageId);
        }

        private int SavedId()
        {
            if (PackageID == 0)
            {
                throw new InvalidOperationException("Update the package before adding to it.");
            }
            return PackageID;
        }
    }
}
