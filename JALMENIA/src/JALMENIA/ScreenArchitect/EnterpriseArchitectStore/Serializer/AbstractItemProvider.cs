/*
 * Contract for pairing collection items with stored elements: spotting elements that no item backs
 * any more, and finding the element for an item.
 */
using System.Collections;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public abstract class AbstractItemProvider
	{
		public abstract bool IsOrphan(IEnumerable items, Element element);
		public abstract Element FindElementForItem(List<Element> elements, object item);
	}
}
