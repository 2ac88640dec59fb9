/*
 * Node that stores an artifact Guid and also exposes it as text, with a shallow memberwise clone
 * and its Name as display text.
 */
using System;
using AlviTec.EnterpriseArchitect.API;

namespace JALMENIA.ScreenArchitect.PrototypeModel.Nodes
{
    [Serializable]
    public class ScreenNode : AbstractNode
    {
        public ScreenNode()
        {
        }

        public ScreenNode(Guid artifactId, string name)
        {
            ArtifactId = artifactId;
            Name = name;
        }

        public Guid ArtifactId { get; set; }

        public string StringArtifactId
        {
            get
            {
                // An empty Guid maps to null, and null or empty text maps back to Guid.Empty, so
                // an unset value survives a round trip through the string form.
                if (ArtifactId == Guid.Empty)
                {
                    return null;
                }
                else
                {
                    return GuidUtility.FormatAsRegistryGuid(ArtifactId);
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ArtifactId = Guid.Empty;
                    return;
                }
                // Text that the Guid constructor cannot parse throws FormatException, and
                // ArtifactId stays unchanged.
                ArtifactId = new Guid(value);
            }
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
