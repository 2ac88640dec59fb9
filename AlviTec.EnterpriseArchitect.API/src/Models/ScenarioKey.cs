/*
 * Gives scenarios value equality over the element and name pair. The element is matched by
 * reference, since Element does not override Equals.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// Scenario composite key is a duplet of element id, and name
    /// </summary>
    public class ScenarioKey : IEquatable<ScenarioKey>
    {
        public virtual Element Element { get; set; }
        public virtual string Name { get; set; }

        public bool Equals(ScenarioKey other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Element, Element) && Equals(other.Name, Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ScenarioKey)) return false;
            return Equals((ScenarioKey) obj);
        }

        public override int GetHashCode()
        {
            // Both Element and Name are dereferenced, so each must be non-null; the element hash
            // is multiplied by 397 and then XORed with the name hash.
            return (Element.GetHashCode() * 397) ^ Name.GetHashCode();
        }
    }
}
