/*
 * Declares the view the tree node editor drives to add, edit and refresh nodes, and to set the
 * root nodes and images.
 */
using System.Collections.Generic;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    public interface ITreeNodesEditorView
    {
        void AddNode(Node node);
        void EditNode(Node node);
        void Update(Node node);
        void SetRootNodes(Node[] nodes);
        /// <summary>
        /// Expanded nodes, like the selected node, can be read and set again, so view state can be
        /// captured and later restored.
        /// </summary>
        IList<Node> GetExpandedNodes();
        void SetExpandedNodes(IList<Node> nodes);
        Node GetSelectedNode();
        void SetSelectedNode(Node node);
        void ShowProperties(Node selected);
        void SetImageEntries(IconCollection collection);
    }
}
