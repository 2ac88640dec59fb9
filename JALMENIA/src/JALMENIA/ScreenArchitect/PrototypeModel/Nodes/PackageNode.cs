/*
 * Node the repository treats as able to hold children; Clone returns a shallow memberwise copy.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    [Serializable]
    public class PackageNode : AbstractNode
    {
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
