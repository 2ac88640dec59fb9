/*
 * Base for strategies that write a value into a parent object and read it back; both directions
 * default to enabled.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public abstract class AbstractSerializationStrategy
	{
		public virtual bool CanDeserialize { get { return true; } }
		public virtual bool CanSerialize { get { return true; } }

		public abstract void Serialize(object parent, object value);
		public abstract object Deserialize(object parent);
	}
}
