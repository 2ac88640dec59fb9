// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
using System.Collections.Generic;
using System.Data.Common;

namespace EA
{
    /// <summary>
    /// A row of t_diagramobjects: an element placed on a diagram. An object from AddNew is
    /// inserted by its first Update. Top and bottom grow downward as negative numbers.
    /// </summary>
    public class DiagramObject
    {
        private readonly Repository _repository;
        private readonly int _diagramId;

        internal DiagramObject(Repository repository, int diagramId)
        {
            _repository = repository;
            _diagramId = diagramId;
            Style = "";
        }

        private DiagramObject(Repository repository, object[] row)
        {
            _repository = repository;
            InstanceID = Repository.Int(row[0]);
            _diagramId = Repository.Int(row[1]);
            ElementID = Repository.Int(row[2]);
            left = Repository.Int(row[3]);
            right = Repository.Int(row[4]);
            top = Repository.Int(row[5]);
            bottom = Repository.Int(row[6]);
            Style = Repository.Text(row[7]);
        }

        internal int InstanceID { get; private set; }

        public int ElementID { get; set; }

        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }

        public string Style { get; set; }

        /// <summary>
        /// Inserts the object on its first call and updates it afterwards. False, with
        /// GetLastError set, when the database refuses.
        /// </summary>
        public bool Update()
        {
            try
            {
                if (InstanceID == 0)
                {
                    InstanceID = _repository.Insert(
                        "INSERT INTO t_diagramobjects (diagram_id, object_id, rectleft, rectright, recttop, rectbottom, objectstyle) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        "instance_id", _diagramId, ElementID, left, right, top, bottom, Style);
                }
                else
                {
                    _repository.Run(
                        "UPDATE t_diagramobjects SET object_id = @p0, rectleft = @p1, rectright = @p2, recttop = @p3, rectbottom = @p4, objectstyle = @p5 WHERE instance_id = @p6",
                        ElementID, left, right, top, bottom, Style, InstanceID);
                }
                return true;
            }
            catch (DbException ex)
            {
                _repository.SetLastError(ex.Message);
                return false;
            }
        }

        internal static List<object> Load(Repository repository, int diagramId)
        {
            var objects = new List<object>();
            foreach (object[] row in repository.Rows(
                "SELECT instance_id, diagram_id, object_id, rectleft, rectright, recttop, rectbottom, objectstyle FROM t_diagramobjects WHERE diagram_id = @p0 ORDER BY instance_id",
                diagramId))
            {
                objects.Add(new DiagramObject(repository, row));
            }
            return objects;
        }
    }
}
