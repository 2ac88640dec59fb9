/*
 * Root of the prototype model. It carries a sort order and an opaque key, and lets internal code
 * fill a backing field by name with a LazyLoader that either defers a loader call or wraps a ready
 * value.
 */
using System;
using System.Reflection;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    [Serializable]
    public abstract class Model
    {
        public object InternalKey { get; set; }

        public int SortOrder { get; set; }

        internal void SetProperty<T>(string propertyName, JALMENIA.Commons.Func<T> loader)
        {
            InternalSetProperty(propertyName, new LazyLoader<T>(loader));
        }

        internal void SetProperty<T>(string propertyName, T value)
        {
            InternalSetProperty(propertyName, new LazyLoader<T>(value));
        }

        private void InternalSetProperty(string propertyName, object value)
        {
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.SetField;
            MemberFilter memberFilter = delegate(MemberInfo info, object ignored)
            {
                // Matches a field named with a leading underscore, ignoring case: propertyName
                // "Items" matches "_items" or "_Items".
                if (info.Name.Equals("_" + propertyName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            };

            // The lookup runs on the runtime type, so private fields declared on a base class are
            // not returned; the field must be declared on that type or be non-private. When
            // nothing matches, no field is set and no error is raised.
            MemberInfo[] fields = GetType().FindMembers(MemberTypes.Field, bindingFlags, memberFilter, null);
            if (fields != null && fields.Length > 0)
            {
                FieldInfo member = GetType().GetField(fields[0].Name, bindingFlags);
                
                member.SetValue(this, value);
            }
            
        }
    }
}
