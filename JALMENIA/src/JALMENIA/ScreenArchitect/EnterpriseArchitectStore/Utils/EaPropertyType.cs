/*
 * Which part of an EA element a value maps to, such as a tagged value, notes, name, id or Guid.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils
{
	public enum EaPropertyType
	{
		TaggedValue,
		TaggedValueNotes,
		ElementName,
		ElementNotes,
		ElementId,
		ElementGuid
	}
}
