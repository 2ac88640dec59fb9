// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
namespace EA
{
    /// <summary>
    /// A row of t_object, read when it was looked up.
    /// </summary>
    public class Element
    {
        internal Element(int elementId, string name, string stereotype)
        {
            ElementID = elementId;
            Name = name;
            Stereotype = stereotype;
        }

        public int ElementID { get; }

        public string Name { get; }

        public string Stereotype { get; }
    }
}
