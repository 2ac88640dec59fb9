/*
 * Base for converters that read and write one typed value as a named tagged value on an element.
 */
using AlviTec.EnterpriseArchitect.API.Models;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public abstract class AbstractTaggedValueConverter
	{
		public abstract object ReadTaggedValue(Element element, string tagName);
		public abstract void WriteTaggedValue(Element element, string tagName, object value);
	}

}
