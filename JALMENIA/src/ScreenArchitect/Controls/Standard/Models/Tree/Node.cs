/*
 * Represents one node of a tree model: its text, icon index, expanded state, link target, parent
 * and child nodes. Each node gets a fresh Guid when it is created, and DeepClone copies a node,
 * and through its NodeCollection its children, into a given model.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using ScreenArchitect.Controls.Standard.Design.Tree;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    [Serializable]
    public class Node : ILinkable
    {
        private Link _link;

        public Node()
        {
            Children = new NodeCollection();
            Id = Guid.NewGuid();
            ImageIndex = -2;
        }

        public Node(TreeModel model)
            : this()
        {
            // Chains to the parameterless constructor first, so Id, Children and ImageIndex are
            // set before TreeModel.
            TreeModel = model;
        }

        [Browsable(false)]
        public TreeModel TreeModel { get; set; }

        // One convention for the editor dialog, TreeControlImageIndexConverter/Editor, PrototypeTree
        // and TreeControlRenderer: ImageIndex is the index in Icons.ToImageListWithFirstImageWhite(),
        // so icon n of TreeModel.Icons.Images has ImageIndex n + 1; 0 or less (default -2) is no icon.
        [TypeConverter(typeof(TreeControlImageIndexConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TreeControlImageIndexEditor), typeof(UITypeEditor))]
        [DisplayName("Image")]
        [Description(
            "Selects an icon to display before the text of the node - before selecting an image you must configure the list of images, by clicking the \"Configure Icons\" button."
            )]
        public int ImageIndex { get; set; }

        [ReadOnly(true)]
        public Node Parent { get; set; }

        [Description("The text to display for this node")]
        public string Text { get; set; }

        [ReadOnly(true)]
        public Guid Id { get; set; }

        [Browsable(false)]
        public bool Expanded { get; set; }

        [Browsable(false)]
        public NodeCollection Children { get; set; }

        [Category("Interaction")]
        [DesignOnly(true)]
        [Description("Where the prototype will navigate to when this element is clicked")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        public Link Link
        {
            get
            {
                // The Link is created on first read, so the getter never returns null and
                // DeepClone can call Link.Clone without a check.
                if (_link == null)
                {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        public override string ToString()
        {
            // Builds a path from the root down, so a root "A" with a child "B" gives "/A/B".
            return (Parent == null ? "" : Parent.ToString()) + "/" + Text;
        }

        public Node DeepClone(TreeModel owner, Node parent)
        {
            Node node = new Node(owner)
                {
                    Link = (Link) Link.Clone(),
                    Expanded = Expanded,
                    Id = Guid.NewGuid(),
                    ImageIndex = ImageIndex,
                    Text = Text
                };

            // Children are copied after the new node exists, so that node can be handed to
            // NodeCollection.DeepClone along with the owner.
            node.Children = Children.DeepClone(owner, node);
            return node;
        }
    }
}
