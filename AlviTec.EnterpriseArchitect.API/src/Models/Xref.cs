/*
 * Holds one cross reference as plain strings, and PackageXref derives from it and shares the same
 * columns. Every property is virtual so that a proxy can override it.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// A cross reference row; XrefID is its assigned key.
    /// </summary>
    public class Xref
    {
        public virtual string Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Type { get; set; }
        public virtual string Visibility { get; set; }
        public virtual string Namespace { get; set; }
        public virtual string Requirement { get; set; }
        public virtual string Constraint { get; set; }
        public virtual string Behavior { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// In a PackageXref this is the package that the reference belongs to.
        /// </summary>
        public virtual string Client { get; set; }
        public virtual string Supplier { get; set; }
        public virtual string Link { get; set; }
    }
}
