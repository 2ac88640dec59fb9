/*
 * Holds a named, typed image whose binary contents are kept in memory as a byte array.
 */
namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Image
    {
        public virtual int Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Type { get; set; }

        public virtual byte[] Contents { get; set; }
    }
}
