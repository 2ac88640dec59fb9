/*
 * Write-only strategy that renames the parent element by formatting the property value into the
 * configured pattern. CanDeserialize is false, so ElementSerializer skips it when reading.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class NameSourceSerializationStrategy : AbstractSerializationStrategy
	{
		private readonly string _nameFormat;

		public NameSourceSerializationStrategy(string nameFormat)
		{
			if (string.IsNullOrEmpty(nameFormat))
			{
				throw new ArgumentNullException("nameFormat");
			}
			_nameFormat = nameFormat;
		}

		public override bool CanDeserialize
		{
			get
			{
				return false;
			}
		}

		public override void Serialize(object parent, object value)
		{
			Element element = (Element) parent;
			// For example, the format "Screen {0}" and the value 5 give the name "Screen 5".
			element.Name = string.Format(_nameFormat, value);
		}

		public override object Deserialize(object parent)
		{
			throw new NotSupportedException();
		}
	}
}
