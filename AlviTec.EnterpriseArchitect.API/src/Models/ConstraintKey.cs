/*
 * Gives constraints value equality over the element, type and name triplet, so two separate key
 * instances with the same parts compare equal and hash alike.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models 
{
    /// <summary>
    /// constraint composite key is a triplet of element id, constraint type and name
    /// </summary>
    public class ConstraintKey : IEquatable<ConstraintKey>
    {
        public virtual Element Element { get; set; }
        public virtual string Type { get; set; }
        public virtual string Name { get; set; }

        public bool Equals(ConstraintKey other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Element is compared with object.Equals, and Element does not override it, so this
            // matches only the same element instance.
            return Equals(other.Element, Element) && Equals(other.Type, Type) && Equals(other.Name, Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ConstraintKey)) return false;
            return Equals((ConstraintKey) obj);
        }

        public override int GetHashCode()
        {
            // All three parts are dereferenced, so each must be non-null before hashing; each step
            // multiplies the running hash by 397 and then XORs in the next part.
            int result = Element.GetHashCode();
            result = (result * 397) ^ Type.GetHashCode();
            result = (result * 397) ^ Name.GetHashCode();
            return result;
        }
    }
}
