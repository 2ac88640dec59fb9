using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    /// <summary>
    /// An entry of the package/screen tree. Guid is the store's key of the item; a node without
    /// a ParentGuid is a top-level model.
    /// </summary>
    [Serializable]
    public abstract class AbstractNode : ICloneable
    {
        public Guid Guid { get; set; }

        public int Id { get; set; }

        public Guid ParentGuid { get; set; }

        public int ParentId { get; set; }

        public string Name { get; set; }

        public int SortOrder { get; set; }

        public bool HasParent
        {
            get { return ParentGuid != Guid.Empty; }
        }

        public abstract object Clone();
    }
}
