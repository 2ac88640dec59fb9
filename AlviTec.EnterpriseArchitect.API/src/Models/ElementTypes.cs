/*
 * String constants for element type names, so callers compare or assign element type text without
 * repeating the literals.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    public static class ElementTypes
    {
        public const string Class = "Class";
        public const string UseCase = "UseCase";
        public const string Package = "Package";
        public const string Activity = "Activity";
        public const string Requirement = "Requirement";
    }
}
