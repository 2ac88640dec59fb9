/*
 * Carries a composite format string that builds the element name from the decorated property's
 * value.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class NameSourceAttribute : Attribute
	{
		private readonly string _nameFormat;

		public NameSourceAttribute(string nameFormat)
		{
			_nameFormat = nameFormat;
		}

		public string NameFormat
		{
			get { return _nameFormat; }
		}
	}
}
