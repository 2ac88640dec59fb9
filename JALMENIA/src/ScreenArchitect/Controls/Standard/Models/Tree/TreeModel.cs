/*
 * Holds a tree control's nodes and icons, each marked as a tagged value for the serializer, and
 * can copy itself deeply.
 */
using System;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;

    /// <summary>
    /// Model for visual <see cref="TreeComponent"/>
    /// </summary>
    [Element]
    [Serializable]
    public class TreeModel
    {
        public TreeModel()
        {
            this.Nodes = new NodeCollection();
            this.Icons = new IconCollection();
        }

        [XmlTaggedValue("Nodes")]
        public NodeCollection Nodes
        {
            get;

            set;
        }

        [XmlTaggedValue("Icons")]
        public IconCollection Icons { get; set; }

        /// <summary>
        /// Makes a deep Copy of this data model
        /// </summary>
        /// <returns></returns>
        public TreeModel DeepClone()
        {
            var result = new TreeModel();

            // The new model as owner and null as parent make the cloned top-level nodes belong to
            // the copy with no parent node.
            result.Nodes = Nodes.DeepClone(result, null);
            result.Icons = Icons.DeepClone();

            return result;
        }
    }
}
