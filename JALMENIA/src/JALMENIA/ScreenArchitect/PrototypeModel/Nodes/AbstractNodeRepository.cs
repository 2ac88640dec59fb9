/*
 * Declares the queries, clearing, removals and updates that concrete node repositories implement,
 * and holds the three change events. Subclasses call OnNodesAdded, OnNodesRemoved or
 * OnNodesUpdated after changing their store. Each raiser wraps the given array in a new
 * NodesEventArgs and passes the repository as sender.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    /// <summary>
    /// Base of node repositories: the events and their raisers.
    /// </summary>
    public abstract class AbstractNodeRepository : INodeRepository
    {
        public event EventHandler<NodesEventArgs> NodesUpdated;
        public event EventHandler<NodesEventArgs> NodesRemoved;
        public event EventHandler<NodesEventArgs> NodesAdded;

        public abstract AbstractNode[] GetNodes();
        public abstract AbstractNode[] GetChildren(AbstractNode parentNode);
        public abstract AbstractNode[] GetChildren(AbstractNode parentNode, bool fromSource);
        public abstract AbstractNode[] GetAllChildren(AbstractNode parentNode);
        public abstract AbstractNode[] GetAllChildren();
        public abstract void Clear();
        public abstract bool HasChildren(AbstractNode parentNode);
        public abstract void ProcessRemovals(params Guid[] identifiers);
        public abstract void ProcessUpdates(AbstractNode[] nodes);

        protected void OnNodesUpdated(AbstractNode[] nodes)
        {
            // The delegate is copied to a local before the null test, so a handler that
            // unsubscribes on another thread between the test and the call cannot make the call
            // hit null. With no subscribers, nothing is raised.
            var handler = NodesUpdated;
            if (handler != null)
            {
                handler(this, new NodesEventArgs(nodes));
            }
        }

        protected void OnNodesRemoved(AbstractNode[] nodes)
        {
            var handler = NodesRemoved;
            if (handler != null)
            {
                handler(this, new NodesEventArgs(nodes));
            }
        }

        protected void OnNodesAdded(AbstractNode[] nodes)
        {
            var handler = NodesAdded;
            if (handler != null)
            {
                handler(this, new NodesEventArgs(nodes));
            }
        }
    }
}
