/*
 * Caches a tree of nodes read from an INodeStore and hands out clones, so callers never hold the
 * cached instances. GetNodes loads the whole store once and marks the cache loaded. GetChildren
 * and HasChildren go through FindChildren, which fetches one parent's children from the store when
 * that parent has no cached child list yet. ProcessRemovals and ProcessUpdates apply outside
 * changes to the cache, then raise removed, added and updated events in that order. One
 * ReaderWriterLock guards the collections and the loaded flag, and readers upgrade to the writer
 * lock when they must fill the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    public class DefaultNodeRepository : AbstractNodeRepository
    {
        /// <summary>
        /// Guards the collections and the loaded flag below; methods that fill the cache upgrade a
        /// held reader lock instead of taking a fresh writer lock.
        /// </summary>
        private readonly ReaderWriterLock _rwLock = new ReaderWriterLock();

        /// <summary>
        /// Child lists keyed by parent Guid. A missing key means the parent's children are not
        /// cached yet, so FindChildren goes to the store; an empty list means the parent is known
        /// to have no children.
        /// </summary>
        private Dictionary<Guid, List<AbstractNode>> _childrenByParentIdentifier =
            new Dictionary<Guid, List<AbstractNode>>();

        private readonly INodeStore _nodeStore;
        /// <summary>
        /// Every cached node by its Guid; filled with Dictionary.Add, so a second node with the
        /// same Guid throws ArgumentException.
        /// </summary>
        private Dictionary<Guid, AbstractNode> _nodesByIdentifier = new Dictionary<Guid, AbstractNode>();
        /// <summary>
        /// Set once LoadAllNodes has run; Clear resets it so the next GetNodes reloads from the
        /// store.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Nodes without a parent, the roots that GetNodes returns as clones.
        /// </summary>
        private List<AbstractNode> _topLevelNodes = new List<AbstractNode>();

        public DefaultNodeRepository(INodeStore nodeStore)
        {
            if (nodeStore == null)
            {
                throw new ArgumentNullException("nodeStore");
            }
            _nodeStore = nodeStore;
        }

        public override AbstractNode[] GetNodes()
        {
            _rwLock.AcquireReaderLock(-1);
            try
            {
                if (!_loaded)
                {
                    // UpgradeToWriterLock can let another writer in between releasing the reader
                    // lock and granting the writer lock, so _loaded is checked again after the
                    // upgrade; without that recheck two threads could both load.
                    LockCookie lockCookie = _rwLock.UpgradeToWriterLock(-1);
                    if (!_loaded)
                    {
                        try
                        {
                            LoadAllNodes();
                            // The flag is set only after LoadAllNodes returns, so a store failure
                            // leaves it false and the next call tries again.
                            _loaded = true;
                        }
                        finally
                        {
                            _rwLock.DowngradeFromWriterLock(ref lockCookie);
                        }
                    }
                }
                // Clones are made while the reader lock is held, so no writer changes a node
                // partway through copying.
                return CloneNodes(_topLevelNodes);
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }

        public override AbstractNode[] GetChildren(AbstractNode parentNode)
        {
            // Uses the cached child list when one exists and asks the store only when it does not.
            return GetChildren(parentNode, false);
        }

        public override AbstractNode[] GetChildren(AbstractNode parentNode, bool fromSource)
        {
            // FindChildren returns its own copy of the list, so sorting and cloning here run
            // without the lock.
            IEnumerable<AbstractNode> children = FindChildren(parentNode, fromSource);
            return CloneNodes(SortNodes(children));
        }

        public override void ProcessRemovals(params Guid[] identifiers)
        {
            // Removed nodes are gathered and reported in one event after the loop; identifiers not
            // in the cache are skipped without notice.
            var removed = new List<AbstractNode>();

            foreach (Guid identifier in identifiers)
            {
                // This lookup and the one in ProcessUpdates take the reader lock.
                AbstractNode node;
                if (TryGetCachedNode(identifier, out node))
                {
                    ProcessRemoval(node);
                    removed.Add(node);
                }
            }

            if (removed.Count > 0)
            {
                OnNodesRemoved(removed.ToArray());
            }
        }

        public override void ProcessUpdates(AbstractNode[] nodes)
        {
            var removed = new List<AbstractNode>();
            var updated = new List<AbstractNode>();
            var added = new List<AbstractNode>();

            foreach (AbstractNode updatedNode in nodes)
            {
                AbstractNode existingNode;
                // A cached node whose parent changed is moved by removing the cached instance and
                // adding the new one, so it is reported as both removed and added. With the same
                // parent, the cached instance is updated in place. A node not yet cached is added.
                if (TryGetCachedNode(updatedNode.Guid, out existingNode))
                {
                    if (existingNode.ParentGuid != updatedNode.ParentGuid)
                    {
                        ProcessRemoval(existingNode);
                        ProcessAddition(updatedNode);
                        removed.Add(existingNode);
                        added.Add(updatedNode);
                    }
                    else
                    {
                        ProcessUpdate(existingNode, updatedNode);
                        // The event carries the cached instance, which now holds the new values.
                        updated.Add(existingNode);
                    }
                }
                else
                {
                    ProcessAddition(updatedNode);
                    added.Add(updatedNode);
                }
            }

            // Events fire only after the whole batch is applied: removals first, then additions,
            // then updates, each only when its list is non-empty.
            if (removed.Count > 0)
            {
                OnNodesRemoved(removed.ToArray());
            }
            if (added.Count > 0)
            {
                OnNodesAdded(added.ToArray());
            }
            if (updated.Count > 0)
            {
                OnNodesUpdated(updated.ToArray());
            }
        }

        public override bool HasChildren(AbstractNode parentNode)
        {
            // Stops at the first child, but FindChildren still fetches and caches the parent's
            // full child list if it was missing.
            foreach (var child in FindChildren(parentNode, false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks depth first, putting each child before its own descendants and descending only
        /// into PackageNode children. Example: package A with unsorted children package B (holding
        /// screen T) and screen S yields B, T, S, since SortNodes puts non-screens before screens.
        /// </summary>
        public override AbstractNode[] GetAllChildren(AbstractNode parentNode)
        {
            var nodes = new List<AbstractNode>();

            foreach (AbstractNode node in GetChildren(parentNode))
            {
                nodes.Add(node);
                if (node is PackageNode)
                {
                    nodes.AddRange(GetAllChildren(node));
                }
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// Returns only the descendants of the top-level nodes, not the top-level nodes themselves;
        /// the first call triggers the full load through GetNodes.
        /// </summary>
        public override AbstractNode[] GetAllChildren()
        {
            var nodes = new List<AbstractNode>();

            foreach (AbstractNode node in GetNodes())
            {
                nodes.AddRange(GetAllChildren(node));
            }

            return nodes.ToArray();
        }

        public override void Clear()
        {
            // Replaces the collections rather than emptying them; nothing is fetched again until
            // the next GetNodes or FindChildren.
            _rwLock.AcquireWriterLock(-1);
            try
            {
                _loaded = false;
                _childrenByParentIdentifier = new Dictionary<Guid, List<AbstractNode>>();
                _nodesByIdentifier = new Dictionary<Guid, AbstractNode>();
                _topLevelNodes = new List<AbstractNode>();
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void LoadAllNodes()
        {
            // Runs with the writer lock held by GetNodes.
            var nodes = new List<AbstractNode>(_nodeStore.GetAllNodes());
            // The store holds every node, also those that additions or FindChildren cached before
            // this first load, so the cache starts over.
            _nodesByIdentifier.Clear();
            _childrenByParentIdentifier.Clear();
            _topLevelNodes.Clear();
            // Here a node counts as top level when its ParentId is zero or negative.
            _topLevelNodes.AddRange(nodes.FindAll(n => n.ParentId <= 0));
            nodes.ForEach(n => _nodesByIdentifier.Add(n.Guid, n));

            foreach (AbstractNode node in nodes)
            {
                if (node is PackageNode)
                {
                    // Every PackageNode gets an empty child list first, so a package with no
                    // children is cached as having none and FindChildren will not ask the store
                    // for it.
                    _childrenByParentIdentifier.Add(node.Guid, new List<AbstractNode>());
                }
            }

            foreach (AbstractNode node in nodes)
            {
                if (node.ParentGuid != Guid.Empty)
                {
                    // Expects each parent Guid to belong to a loaded PackageNode; otherwise the
                    // indexer throws KeyNotFoundException and the load fails with _loaded still
                    // false.
                    _childrenByParentIdentifier[node.ParentGuid].Add(node);
                }
            }
        }

        private List<AbstractNode> SortNodes(IEnumerable<AbstractNode> nodes)
        {
            var sortedNodes = new List<AbstractNode>();
            // When any node carries a non-zero SortOrder, all nodes are ordered by SortOrder
            // alone; List.Sort is not stable, so equal values may come back in any order.
            if (IsSorted(nodes))
            {
                sortedNodes.AddRange(nodes);
                sortedNodes.Sort((x, y) => x.SortOrder.CompareTo(y.SortOrder));
            }
            else
            {
                // With every SortOrder at zero, non-screen nodes keep their incoming order and
                // screen nodes follow, ordered by Name. Example: [screen "B", package P, screen
                // "A"] becomes [P, "A", "B"].
                var screenNodes = new List<AbstractNode>();
                foreach (AbstractNode node in nodes)
                {
                    if (node is ScreenNode)
                    {
                        screenNodes.Add(node);
                    }
                    else
                    {
                        sortedNodes.Add(node);
                    }
                }
                screenNodes.Sort((x, y) => x.Name.CompareTo(y.Name));
                sortedNodes.AddRange(screenNodes);
            }
            return sortedNodes;
        }

        /// <summary>
        /// Any single non-zero SortOrder makes the whole set count as sorted; an empty sequence
        /// counts as unsorted.
        /// </summary>
        private bool IsSorted(IEnumerable<AbstractNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.SortOrder != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops a node and, recursively, every cached descendant from the index, the top-level
        /// list and the child map. It leaves the node in its parent's child list, so callers remove
        /// that list or entry themselves.
        /// </summary>
        private void RemoveNodeAndChildren(AbstractNode parentNode)
        {
            _nodesByIdentifier.Remove(parentNode.Guid);
            _topLevelNodes.Remove(parentNode);

            if (_childrenByParentIdentifier.ContainsKey(parentNode.Guid))
            {
                foreach (AbstractNode node in _childrenByParentIdentifier[parentNode.Guid])
                {
                    RemoveNodeAndChildren(node);
                }
            }
            _childrenByParentIdentifier.Remove(parentNode.Guid);
        }

        private IEnumerable<AbstractNode> FindChildren(AbstractNode parentNode, bool fromSource)
        {
            // Returns a copy of the cached list, since callers enumerate it after the lock has
            // been released.
            _rwLock.AcquireReaderLock(-1);
            try
            {
                if (fromSource)
                {
                    // A refresh drops the parent's cached children and their subtrees, then the
                    // parent's own entry, so the check below finds no list and refetches from the
                    // store.
                    LockCookie lockCookie = _rwLock.UpgradeToWriterLock(-1);
                    try
                    {
                        if (_childrenByParentIdentifier.ContainsKey(parentNode.Guid))
                        {
                            IEnumerable<AbstractNode> children = _childrenByParentIdentifier[parentNode.Guid];
                            foreach (var child in children)
                            {
                                RemoveNodeAndChildren(child);
                            }
                            _childrenByParentIdentifier.Remove(parentNode.Guid);
                        }
                    }
                    finally
                    {
                        _rwLock.DowngradeFromWriterLock(ref lockCookie);
                    }
                }

                if (!_childrenByParentIdentifier.ContainsKey(parentNode.Guid))
                {
                    LockCookie lockCookie = _rwLock.UpgradeToWriterLock(-1);
                    try
                    {
                        // Rechecked after the upgrade because another writer may have filled the
                        // list while the reader lock was released.
                        if (!_childrenByParentIdentifier.ContainsKey(parentNode.Guid))
                        {
                            AbstractNode[] children = _nodeStore.GetChildren(parentNode);
                            // ReaderWriterLock lets the thread holding the writer lock acquire it
                            // again, so AddNodes and AddChildNodes can lock here. A child already
                            // in the index makes Dictionary.Add throw.
                            AddNodes(children, false);
                            // An empty result still creates an empty list, so later calls do not
                            // ask the store again.
                            AddChildNodes(parentNode.Guid, children);
                        }
                    }
                    finally
                    {
                        _rwLock.DowngradeFromWriterLock(ref lockCookie);
                    }
                }
                return new List<AbstractNode>(_childrenByParentIdentifier[parentNode.Guid]);
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }

        private void ProcessUpdate(AbstractNode existingNode, AbstractNode updatedNode)
        {
            _rwLock.AcquireWriterLock(-1);
            try
            {
                // Only Id, Name and SortOrder are copied; ProcessUpdates handles a parent change
                // as a removal plus an addition instead.
                existingNode.Id = updatedNode.Id;
                existingNode.Name = updatedNode.Name;
                existingNode.SortOrder = updatedNode.SortOrder;
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void ProcessRemoval(AbstractNode node)
        {
            _rwLock.AcquireWriterLock(-1);
            try
            {
                _nodesByIdentifier.Remove(node.Guid);
                if (_topLevelNodes.Contains(node))
                {
                    _topLevelNodes.Remove(node);
                }
                // Detaches the node from its parent's list. Its own child list and its cached
                // descendants are dropped below.
                if (node.HasParent && _childrenByParentIdentifier.ContainsKey(node.ParentGuid))
                {
                    _childrenByParentIdentifier[node.ParentGuid].Remove(node);
                }
                if (_childrenByParentIdentifier.ContainsKey(node.Guid))
                {
                    RemoveNodeAndChildren(node);
                }
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void ProcessAddition(AbstractNode node)
        {
            _rwLock.AcquireWriterLock(-1);
            try
            {
                // Throws ArgumentException if the Guid is already cached.
                _nodesByIdentifier.Add(node.Guid, node);
                if (!node.HasParent)
                {
                    _topLevelNodes.Add(node);
                }
                // The node joins its parent's list only when that list is cached; otherwise it
                // arrives with its siblings when FindChildren next asks the store.
                if (_childrenByParentIdentifier.ContainsKey(node.ParentGuid))
                {
                    _childrenByParentIdentifier[node.ParentGuid].Add(node);
                }
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private bool TryGetCachedNode(Guid identifier, out AbstractNode node)
        {
            _rwLock.AcquireReaderLock(-1);
            try
            {
                // Does not load the cache, so before anything has been cached every lookup returns
                // false.
                return _nodesByIdentifier.TryGetValue(identifier, out node);
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }

        private AbstractNode[] CloneNodes(IEnumerable<AbstractNode> nodes)
        {
            var clones = new List<AbstractNode>();

            foreach (AbstractNode node in nodes)
            {
                // For PackageNode and ScreenNode, Clone is a shallow memberwise copy.
                clones.Add((AbstractNode) node.Clone());
            }

            return clones.ToArray();
        }

        private void AddNodes(IEnumerable<AbstractNode> nodes, bool addToTopLevel)
        {
            _rwLock.AcquireWriterLock(-1);
            try
            {
                foreach (AbstractNode child in nodes)
                {
                    _nodesByIdentifier.Add(child.Guid, child);
                    // FindChildren passes false, so fetched children never become top-level nodes.
                    if (addToTopLevel)
                    {
                        _topLevelNodes.Add(child);
                    }
                }
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void AddChildNodes(Guid parentId, IEnumerable<AbstractNode> childNodes)
        {
            _rwLock.AcquireWriterLock(-1);
            try
            {
                List<AbstractNode> existingChildren = null;
                if (_childrenByParentIdentifier.ContainsKey(parentId))
                {
                    existingChildren = _childrenByParentIdentifier[parentId];
                }
                else
                {
                    existingChildren = new List<AbstractNode>();
                    _childrenByParentIdentifier.Add(parentId, existingChildren);
                }
                // Appends to an existing list rather than replacing it.
                existingChildren.AddRange(childNodes);
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }
    }
}
