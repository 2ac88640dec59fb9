// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
using System.Collections;

namespace EA
{
    public class EventProperties : IEnumerable
    {
        private readonly EventProperty[] _properties;

        public EventProperties(params EventProperty[] properties)
        {
            _properties = properties ?? new EventProperty[0];
        }

        public int Count
        {
            get { return _properties.Length; }
        }

        public ObjectType ObjectType { get; set; }

        public IEnumerator GetEnumerator()
        {
            return _properties.GetEnumerator();
        }
    }
}
