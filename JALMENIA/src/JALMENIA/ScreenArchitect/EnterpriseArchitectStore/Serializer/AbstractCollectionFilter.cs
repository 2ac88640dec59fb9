/*
 * Base for filters that take a collection and return a filtered sequence.
 */
using System.Collections;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public abstract class AbstractCollectionFilter
	{
		public abstract IEnumerable FilterResults(IEnumerable source);
	}
}
