/*
 * Where the add-in runs: integrated, standalone, or undefined.
 */
namespace JALMENIA.EnterpriseArchitect.Core
{
	public enum AddinEnvironment
	{
		Integrated,
		StandAlone,
		Undefined
	}
}
