/*
 * Holds the tag name that marks an element's artifact id.
 */
namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public static class StandardTaggedValueNames
    {
        public static string ArtifactId = "ArtifactId";
    }
}
