// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace EA
{
    /// <summary>
    /// A row of t_diagram. A diagram from AddNew is inserted by its first Update.
    /// </summary>
    public class Diagram
    {
        private readonly Repository _repository;
        private readonly int _packageId;
        private readonly string _type;
        private readonly string _guid;

        internal Diagram(Repository repository, int packageId, string name, string type)
        {
            _repository = repository;
            _packageId = packageId;
            _type = type;
            _guid = Repository.NewGuid();
            Name = name;
        }

        private Diagram(Repository repository, object[] row)
        {
            _repository = repository;
            DiagramID = Repository.Int(row[0]);
            _packageId = Repository.Int(row[1]);
            Name = Repository.Text(row[2]);
            _type = Repository.Text(row[3]);
            _guid = Repository.Text(row[4]);
        }

        internal int DiagramID { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// The objects placed on the diagram. AddNew(name, type) gives an unsaved object.
        /// </summary>
        public Collection DiagramObjects
        {
            get
            {
                return new Collection(
                    () => DiagramID == 0 ? new List<object>() : DiagramObject.Load(_repository, DiagramID),
                    (name, type) => new DiagramObject(_repository, SavedId()),
                    item => _repository.Run("DELETE FROM t_diagramobjects WHERE instance_id = @p0", ((DiagramObject)item).InstanceID));
            }
        }

        /// <summary>
        /// Inserts the diagram on its first call and updates its name afterwards. False, with
        /// GetLastError set, when the database refuses.
        /// </summary>
        public bool Update()
        {
            try
            {
                if (DiagramID == 0)
                {
                    DiagramID = _repository.Insert(
                        "INSERT INTO t_diagram (package_id, name, diagram_type, ea_guid) VALUES (@p0, @p1, @p2, @p3)",
                        "diagram_id", _packageId, Name, _type, _guid);
                }
                else
                {
                    _repository.Run("UPDATE t_diagram SET name = @p0, modifieddate = CURRENT_TIMESTAMP WHERE diagram_id = @p1", Name, DiagramID);
                }
                return true;
            }
            catch (DbException ex)
            {
                _repository.SetLastError(ex.Message);
                return false;
            }
        }

        internal static List<object> Load(Repository repository, int packageId)
        {
            var diagrams = new List<object>();
            foreach (object[] row in repository.Rows(
                "SELECT diagram_id, package_id, name, diagram_type, ea_guid FROM t_diagram WHERE package_id = @p0 ORDER BY COALESCE(tpos, 0), diagram_id",
                packageId))
            {
                diagrams.Add(new Diagram(repository, row));
            }
            return diagrams;
        }

        internal static void Delete(Repository repository, int diagramId)
        {
            repository.Run("DELETE FROM t_diagramobjects WHERE diagram_id = @p0", diagramId);
            repository.Run("DELETE FROM t_diagram WHERE diagram_id = @p0", diagramId);
        }

        private int SavedId()
        {
            if (DiagramID == 0)
            {
                throw new InvalidOperationException("Update the diagram before adding to it.");
            }
            return DiagramID;
        }
    }
}
