/*
 * Marks a property for storage as a tagged value. An unset Name means the property's name is used,
 * and an unset ConverterType means the default converter.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class TaggedValueAttribute : Attribute
	{
		public TaggedValueAttribute()
		{
		}

		public TaggedValueAttribute(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			Name = name;
		}

		public string Name { get; set; }

		public Type ConverterType { get; set; }
	}
}
