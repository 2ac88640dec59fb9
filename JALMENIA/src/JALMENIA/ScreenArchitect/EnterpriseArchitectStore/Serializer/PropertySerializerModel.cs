/*
 * Describes how one property is serialized: its reflection info, the strategy that handles it,
 * whether it is a collection and the filters applied to it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
    public class PropertySerializerModel
    {
        /// <summary>
        /// Created once; callers add filters through Filters.
        /// </summary>
        private readonly List<AbstractCollectionFilter> _filters = new List<AbstractCollectionFilter>();

        public PropertySerializerModel(PropertyInfo property, AbstractSerializationStrategy strategy)
        {
            Property = property;
            Strategy = strategy;
        }

        public List<AbstractCollectionFilter> Filters { get { return _filters; } }
        public bool IsCollection { get; set; }
        public PropertyInfo Property { get; set; }
        public AbstractSerializationStrategy Strategy { get; set; }
    }
}
