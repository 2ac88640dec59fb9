/*
 * Writes a Size into the parent element's tagged values and reads it back through Element
 * extension helpers. The parent must be an Element and the value a Size.
 */
using System.Drawing;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class SizeTaggedValuesStrategy : AbstractSerializationStrategy
	{
		public override void Serialize(object parent, object value)
		{
			((Element)parent).WriteSizeTaggedValue((Size)value);
		}

		public override object Deserialize(object parent)
		{
			return ((Element)parent).ReadSizeTaggedValue();
		}
	}
}
