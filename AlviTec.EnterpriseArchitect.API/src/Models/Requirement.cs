/*
 * Holds one requirement of an element as plain data, and Element points back to the element that
 * owns it. Every property is virtual so that a lazy-loading proxy can override it.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// An internal requirement of an element.
    /// </summary>
    public class Requirement
    {
        public virtual int Id { get; set; }
        public virtual Element Element { get; set; }
        public virtual string Name { get; set; }
        public virtual string Type { get; set; }
        public virtual string Status { get; set; }
        public virtual string Notes { get; set; }
        public virtual string Stability { get; set; }
        public virtual string Difficulty { get; set; }
        public virtual string Priority { get; set; }
    }
}
