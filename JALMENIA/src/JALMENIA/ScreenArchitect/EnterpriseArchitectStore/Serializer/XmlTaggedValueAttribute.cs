using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	/// <summary>
	/// Stores the property as XML in one tagged value.
	/// </summary>
	public class XmlTaggedValueAttribute : Attribute
	{
		/// <summary>
		/// With no name given, the serializer uses the property name as the tag name.
		/// </summary>
		public XmlTaggedValueAttribute()
		{
		}

		public XmlTaggedValueAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}
}
