/*
 * Read-only node source: the nodes, a parent's children, or every node.
 */
namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
	public interface INodeStore
	{
		AbstractNode[] GetNodes();
		AbstractNode[] GetChildren(AbstractNode parentNode);
		AbstractNode[] GetAllNodes();
	}
}
