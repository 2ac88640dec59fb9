/*
 * Which way a connector runs between its source and destination ends.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    public enum ConnectorDirection
    {
        BiDirectional,
        Unspecified,
        SourceToDestination,
        DestinationToSource
    }
}
