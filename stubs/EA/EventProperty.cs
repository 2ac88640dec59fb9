// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
namespace EA
{
    public class EventProperty
    {
        public ObjectType ObjectType { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public object Value { get; set; }
    }
}
