/*
 * Converts connector directions between the stored text labels and the ConnectorDirection enum.
 * ParseDirection is lenient and GetText is strict, so text survives a round trip only for the four
 * known labels: any other stored text reads as Unspecified and is written back as "Unspecified".
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public static class ConnectionDirections
    {
        public const string BiDirectional = "Bi-Directional";
        public const string DestinationToSource = "Destination -> Source";
        public const string SourceToDestination = "Source -> Destination";
        public const string Unspecified = "Unspecified";

        /// <summary>
        /// Matching is exact and case-sensitive, so null, or text such as "source -&gt;
        /// destination", falls to the default and yields Unspecified.
        /// </summary>
        public static ConnectorDirection ParseDirection(string direction)
        {
            switch (direction)
            {
                case BiDirectional:
                    return ConnectorDirection.BiDirectional;
                case DestinationToSource:
                    return ConnectorDirection.DestinationToSource;
                case SourceToDestination:
                    return ConnectorDirection.SourceToDestination;
                default:
                    return ConnectorDirection.Unspecified;
            }
        }

        public static string GetText(ConnectorDirection direction)
        {
            switch (direction)
            {
                case ConnectorDirection.BiDirectional:
                    return BiDirectional;
                case ConnectorDirection.DestinationToSource:
                    return DestinationToSource;
                case ConnectorDirection.SourceToDestination:
                    return SourceToDestination;
                case ConnectorDirection.Unspecified:
                    return Unspecified;
                // Reached for any enum value without a case here, such as an out-of-range integer
                // cast to ConnectorDirection.
                default:
                    throw new ArgumentException(string.Format("Unknown/unsupported direction encountered: {0}", direction), "direction");
            }
        }
    }
}
