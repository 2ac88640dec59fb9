/*
 * Holds a constraint whose identity is the composite ConstraintKey. Type, Name and Element are
 * read through that key rather than stored on the constraint itself, and all three read as null
 * until a key exists.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Constraint
    {
        public virtual ConstraintKey Id { get; set; }
        public virtual string Notes { get; set; }
        public virtual string Status { get; set; }
        public virtual float Weight { get; set; }

        public virtual string Type
        {
            get
            {
                if (Id == null)
                {
                    return null;
                }
                return Id.Type;
            }
        }

        public virtual string Name
        {
            get
            {
                if (Id == null)
                {
                    return null;
                }
                return Id.Name;
            }
        }

        public virtual Element Element
        {
            get
            {
                if (Id == null)
                {
                    return null;
                }
                return Id.Element;
            }
            set
            {
                // Setting Element on a keyless constraint creates an empty key first, leaving Type
                // and Name null until they are set on Id.
                if (Id == null)
                {
                    Id = new ConstraintKey();
                }
                Id.Element = value;
            }
        }
    }
}
