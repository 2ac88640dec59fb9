/*
 * Maps objects, singly or as an array, to the objects that supply their alternative properties.
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	public interface IAlternativePropertiesSourceService
	{
		object[] MapToAlternativePropertyProviders(object[] objects);
		object MapToAlternativePropertyProvider(object target);
	}
}
