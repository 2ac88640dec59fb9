/*
 * Declares the actions a tree node editor calls on its controller: adding, renaming, reordering,
 * moving, deleting and editing nodes, plus image-list setup and dialog shown and closing hooks.
 */
using System;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    public interface ITreeNodesController
    {
        void AddRootNode();
        void SetName(Node node, string label);
        void AddChildNode(Node node);
        void MoveUp(Node selected);
        void MoveDown(Node selected);
        /// <summary>
        /// Returns an IDisposable, so callers can scope it with a using block.
        /// </summary>
        IDisposable RetainedState();
        void DeleteNode(Node selected);
        void EditText(Node node);
        void Move(Node source, Node target);
        void ShowProperties(Node selected);
        void NodeChanged(Node node);
        void ConfigureImageList();
        void DialogShown();
        void DialogClosing();
    }
}
