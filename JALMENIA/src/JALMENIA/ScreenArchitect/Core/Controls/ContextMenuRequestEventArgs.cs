/*
 * Immutable event data holding a point, a target object and a tree node, all set in the
 * constructor and exposed only through getters. ProjectTreeView raises it on a right mouse-up,
 * passing form-client coordinates and the clicked node's tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    public sealed class ContextMenuRequestEventArgs : EventArgs
    {
        private readonly Point _location;
        private readonly TreeNode _node;
        private readonly object _target;

        public ContextMenuRequestEventArgs(Point location, object target, TreeNode node)
        {
            _location = location;
            _target = target;
            _node = node;
        }

        public Point Location
        {
            get { return _location; }
        }

        public object Target
        {
            get { return _target; }
        }

        public TreeNode Node
        {
            get { return _node; }
        }
    }
}
