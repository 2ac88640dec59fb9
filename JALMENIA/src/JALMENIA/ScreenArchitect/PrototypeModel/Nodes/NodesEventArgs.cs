/*
 * Event data holding an array of nodes, which can be replaced after construction.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
	public class NodesEventArgs : EventArgs
	{
		public NodesEventArgs(AbstractNode[] nodes)
		{
			Nodes = nodes;
		}

		public AbstractNode[] Nodes { get; set; }
	}
}
