/*
 * Holds nodes and serves them either as a whole set or per parent node, with a fromSource flag on
 * one GetChildren overload. Additions, updates and removals are signalled through three events
 * that carry NodesEventArgs. Changes come in through ProcessUpdates, which takes node arrays, and
 * ProcessRemovals, which takes Guids. Clear and HasChildren round out the contract.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
	public interface INodeRepository
	{
		event EventHandler<NodesEventArgs> NodesUpdated;
		event EventHandler<NodesEventArgs> NodesRemoved;
		event EventHandler<NodesEventArgs> NodesAdded;

		AbstractNode[] GetNodes();
		AbstractNode[] GetChildren(AbstractNode parentNode);

		AbstractNode[] GetChildren(AbstractNode parentNode, bool fromSource);

		AbstractNode[] GetAllChildren(AbstractNode parentNode);
		AbstractNode[] GetAllChildren();

		void Clear();
		bool HasChildren(AbstractNode parentNode);

		void ProcessRemovals(params Guid[] identifiers);
		
		void ProcessUpdates(AbstractNode[] nodes);
	}
}
