/*
 * Narrows a mixed sequence of tree nodes to just screens or just packages, returning typed arrays
 * that need no further casting.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    /// <summary>
    /// Keeps the input order. Nodes of other types are dropped, and an empty input gives an empty
    /// array.
    /// </summary>
    public static class FilterNodes
    {
        public static ScreenNode[] ForScreens(this IEnumerable<AbstractNode> nodes)
        {
            var filteredNodes = new List<ScreenNode>();
            foreach (var node in nodes)
            {
                // A null element fails the is test, so nulls are dropped instead of causing an
                // exception.
                if (node is ScreenNode)
                {
                    filteredNodes.Add((ScreenNode) node);
                }
            }

            return filteredNodes.ToArray();
        }

        /// <summary>
        /// Unlike ForScreens, this has no this modifier, so it is called as
        /// FilterNodes.ForPackages(nodes), not as an extension.
        /// </summary>
        public static PackageNode[] ForPackages(IEnumerable<AbstractNode> nodes)
        {
            var filteredNodes = new List<PackageNode>();
            foreach (var node in nodes)
            {
                if (node is PackageNode)
                {
                    filteredNodes.Add((PackageNode) node);
                }
            }
            return filteredNodes.ToArray();
        }
    }
}
