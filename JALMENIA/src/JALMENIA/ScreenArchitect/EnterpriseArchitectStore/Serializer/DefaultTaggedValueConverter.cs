/*
 * Reads and writes a value of one fixed type as a tagged value on an element. Font, Color, byte
 * array and Padding go through dedicated helpers; other types use their TypeDescriptor converter
 * when it converts both to and from string, and otherwise use the generic tagged value utilities.
 * Reading picks a path by the declared type, while writing picks by the runtime type of the value
 * passed in.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using AlviTec.EnterpriseArchitect.API.Models;
	using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;

	public class DefaultTaggedValueConverter : AbstractTaggedValueConverter
	{
		private readonly TypeConverter _converter;
		private readonly Type _type;

		public DefaultTaggedValueConverter(Type type)
		{
			_type = type;
			// Only a converter that works in both directions is kept; otherwise _converter stays
			// null and the generic path is used.
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string)))
			{
				_converter = converter;
			}
		}

		public override object ReadTaggedValue(Element element, string tagName)
		{
			object value;
			if (ReadWellKnownTaggedValue(element, tagName, out value)) return value;

			if (_converter != null)
			{
				var valueString = element.ReadTaggedValue<string>(tagName, null);
				// A missing string for a value type yields its default instance, for example 0 for
				// int, instead of passing null to the converter.
				if (valueString == null && _type.IsValueType) return Activator.CreateInstance(_type);
				return _converter.ConvertFromString(valueString);
			}
			return TaggedValueUtils.ReadTaggedValue(_type, element, tagName);
		}

		public override void WriteTaggedValue(Element element, string tagName, object value)
		{
			if (!WriteWellKnownTaggedValue(element, tagName, value))
			{
				if (_converter != null)
				{
					var valueString = _converter.ConvertToString(value);
					element.WriteTaggedValue(tagName, valueString);
					return;
				}

				element.WriteTaggedValue(tagName, value);
			}
		}

		/// <summary>
		/// Returns true with a value for the four specially stored types, using Arial 12,
		/// Color.Black and Padding.Empty as defaults.
		/// </summary>
		private bool ReadWellKnownTaggedValue(Element element, string tagName, out object value)
		{
			if (_type == typeof(Font))
			{
				value = element.ReadFontTaggedValue(tagName, new Font("Arial", 12));
				return true;
			}
			if (_type == typeof(Color))
			{
				value = element.ReadColorTaggedValue(tagName, Color.Black);
				return true;
			}
			if (_type == typeof(byte[]))
			{
				value = element.ReadBytesTaggedValue(tagName);
				return true;
			}
			if (_type == typeof(Padding))
			{
				value = element.ReadPaddingTaggedValue(tagName, Padding.Empty);
				return true;
			}

			value = null;
			return false;
		}

		/// <summary>
		/// A null value matches none of the type checks, so it falls through to the converter or
		/// the generic write.
		/// </summary>
		private bool WriteWellKnownTaggedValue(Element element, string tagName, object value)
		{
			if (value is Font)
			{
				element.WriteFontTaggedValue(tagName, (Font)value);
				return true;

			}
			if (value is Color)
			{
				element.WriteColorTaggedValue(tagName, (Color)value);
				return true;
			}

			if (value is byte[])
			{
				element.WriteBytesTaggedValue(tagName, tagName, (byte[])value);
				return true;
			}
			if (value is Padding)
			{
				element.WritePaddingTaggedValue(tagName, (Padding)value);
				return true;
			}

			return false;
		}
	}
}
