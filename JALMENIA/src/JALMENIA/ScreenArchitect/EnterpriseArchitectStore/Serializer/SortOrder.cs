/*
 * Direction for ordering; Ascending is the default zero value.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public enum SortOrder
	{
		Ascending,
		Descending
	}
}
