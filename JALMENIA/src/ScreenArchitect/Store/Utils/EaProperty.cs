/*
 * Pairs a property name with an EaPropertyType that tells TaggedValueUtils' GetPropertyValue and
 * SetPropertyValue where on an element the value lives, such as a tag's Notes.
 */
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;

namespace ScreenArchitect.Store.Utils
{
    public class EaProperty
    {
        public EaProperty(string propertyName, EaPropertyType propertyType)
        {
            PropertyName = propertyName;
            PropertyType = propertyType;
        }

        public string PropertyName
        {
            get;
            set;
        }

        public EaPropertyType PropertyType
        {
            get;
            set;
        }
    }
}
