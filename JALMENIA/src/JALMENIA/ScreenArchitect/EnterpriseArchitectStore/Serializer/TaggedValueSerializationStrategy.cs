/*
 * Reads and writes one named tagged value on the parent element. The converter translates between
 * the property value and the stored tag. ElementSerializer builds one instance per TaggedValue
 * property, with the name and converter fixed at construction.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class TaggedValueSerializationStrategy : AbstractSerializationStrategy
	{
		private readonly AbstractTaggedValueConverter _converter;
		private readonly string _name;

		public TaggedValueSerializationStrategy(string name, AbstractTaggedValueConverter converter)
		{
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			if (converter == null)
			{
				throw new ArgumentNullException("converter");
			}
			_name = name;
			_converter = converter;
		}

		public override void Serialize(object parent, object value)
		{
			_converter.WriteTaggedValue((Element) parent, _name, value);
		}

		public override object Deserialize(object parent)
		{
			return _converter.ReadTaggedValue((Element) parent, _name);
		}
	}
}
