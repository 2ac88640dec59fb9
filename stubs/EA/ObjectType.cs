// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
namespace EA
{
    public enum ObjectType
    {
        otNone = 0,
        otElement = 4,
        otPackage = 5,
        otDiagram = 8
    }
}
