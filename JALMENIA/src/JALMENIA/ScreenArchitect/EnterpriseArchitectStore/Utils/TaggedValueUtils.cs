/*
 * Extension helpers that store typed values in an element's tags and read them back. Tags are
 * matched by exact name, and every writer creates the tag, and the Tags list when it is null, on
 * demand. Short text goes in Tag.Value, which SetTaggedValue cuts to 126 characters. Long text,
 * base64 bytes and XmlSerializationStrategy's serialized data go in Tag.Notes. Readers turn the
 * stored string back into Guid, int, bool, enum, Point, Size, Padding, Color or Font.
 * ReadTaggedValue<T> and the Padding and Color readers fall back to a supplied default when the
 * tag is missing or empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.Commons.Controls;
using ScreenArchitect.Store.Utils;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils
{
    /// <summary>
    /// This class implements helper methods related to tagged values.
    /// </summary>
    public static class TaggedValueUtils
    {
        /// <summary>
        /// SetTaggedValue and WriteLongTaggedValue keep at most this many characters in Tag.Value.
        /// ReadLongTaggedValue treats a Value of this length as a sign that the full text may be in
        /// Notes.
        /// </summary>
        private const int MaxStringLength = 126;

        /// <summary>
        /// Returns the first tag whose Name equals name by case-sensitive ordinal comparison, or
        /// null when none matches. A null sequence also gives null, which lets callers search an
        /// element whose Tags list has not been created.
        /// </summary>
        public static Tag ByName(this IEnumerable<Tag> tags, string name)
        {
            if (tags != null)
            {
                foreach (var tag in tags)
                {
                    if (tag.Name == name)
                        return tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match, case-sensitive lookup as the tag overload, applied to element names.
        /// </summary>
        public static Element ByName(this IEnumerable<Element> elements, string name)
        {
            if (elements == null)
                return null;
            foreach (var e in elements)
            {
                if (e.Name == name)
                    return e;
            }
            return null;
        }

        /// <summary>
        /// This short method "works around" that fact that Tagged Value values can't exceed a certain length, by either 
        /// storing small sizes using the TaggedValue.Value property, or everything else using the TaggedValue.Notes property.
        /// </summary>
        public static void WriteLongTaggedValue(this Element element, string taggedValueName, string value)
        {
            var tag = element.Tags.ByName(taggedValueName);
            if (tag == null)
            {
                tag = new Tag {Name = taggedValueName, Element = element};
                if (element.Tags == null)
                {
                    element.Tags = new List<Tag>();
                }
                element.Tags.Add(tag);

            }

            // Example: a 300-character value puts its first 126 characters in Value and all 300 in
            // Notes. Exactly 126 characters, or null, counts as short.
            if (value != null && value.Length > MaxStringLength)
            {
                tag.Value = value.Substring(0, MaxStringLength);
                tag.Notes = value;
            }
            else
            {
                // Notes is cleared here, so no earlier long value remains in Notes after a
                // short write.
                tag.Value = value;
                tag.Notes = "";
            }
        }

        /// <summary>
        /// Pairs with WriteLongTaggedValue. A missing tag or a null Value returns defaultValue,
        /// while an empty Value is returned as it is.
        /// </summary>
        public static string ReadLongTaggedValue(this Element element, string taggedValueName, string defaultValue)
        {
            var tag = element.Tags.ByName(taggedValueName);
            if (tag != null)
            {
                var tagValue = tag.Value;
                if (tagValue != null)
                {
                    // Notes is returned only if Value is at least 126 characters and Notes is
                    // longer; otherwise Value wins.
                    if (tagValue.Length >= MaxStringLength && tag.Notes != null && tag.Notes.Length > MaxStringLength)
                    {
                        return tag.Notes;
                    }
                    return tag.Value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns the value of the specified property from the specified element.
        /// </summary>
        /// <param name="element">The element to get the property value for</param>
        /// <param name="property">The property/meta-data info about the property, including where its value should be read fromm.</param>
        /// <returns>The value of the specified property on the specified element.</returns>
        public static object GetPropertyValue(this Element element, EaProperty property)
        {
            // The Element cases read the element's own fields. TaggedValue goes through
            // ReadTaggedValue<string> with "" as the default, and TaggedValueNotes returns the
            // tag's Notes, which may be null. A missing tag, or a type not listed, falls through
            // to "".
            switch (property.PropertyType)
            {
                case Utils.EaPropertyType.ElementGuid:
                    return element.Guid;
                case Utils.EaPropertyType.ElementId:
                    return element.Id;
                case Utils.EaPropertyType.ElementName:
                    return element.Name;
                case Utils.EaPropertyType.ElementNotes:
                    return element.Notes;
                case Utils.EaPropertyType.TaggedValue:
                    return ReadTaggedValue<string>(element, property.PropertyName, "");
                case Utils.EaPropertyType.TaggedValueNotes:
                    {
                        var tag = element.Tags.ByName(property.PropertyName);
                        if (tag != null)
                        {
                            return tag.Notes;
                        }
                        break;
                    }
            }
            return "";
        }

        /// <summary>
        /// Throws ArgumentNullException for a null element. Text over 126 characters is cut without
        /// notice, so whole strings need WriteLongTaggedValue; null is stored as null.
        /// </summary>
        public static void SetTaggedValue(this Element element, string name, string value)
        {
            if (element==null)
            {
                throw new ArgumentNullException("element");
            }
            if (value!=null && value.Length>MaxStringLength)
            {
                value = value.Substring(0, MaxStringLength);
            }
            var tag = element.Tags.ByName(name);
            if (tag == null)
            {
                tag = new Tag {Name = name, Element = element};
                if (element.Tags == null)
                {
                    element.Tags = new List<Tag>();
                }
                element.Tags.Add(tag);
            }
            tag.Value = value;            
        }

        /// <summary>
        /// Reads Value only, so a long value written by WriteLongTaggedValue comes back cut to 126
        /// characters. Null means there is no such tag.
        /// </summary>
        public static string GetTaggedValue(this Element element, string name)
        {
            var tag = element.Tags.ByName(name);
            return tag != null ? tag.Value : null;
        }

        /// <summary>
        /// Formats with Convert.ToString, which uses the current culture and turns null into "".
        /// Booleans are lowercased, so true is stored as "true", which Convert.ToBoolean still
        /// reads back.
        /// </summary>
        public static void WriteTaggedValue<T>(this Element element, string name, T value)
        {
            string text = Convert.ToString(value);
            if (typeof(T) == typeof(bool))
            {
                text = text.ToLower();
            }
            SetTaggedValue(element, name, text);
        }

        public static void WriteTaggedValue(this Element element, string name, Guid value)
        {
            SetTaggedValue(element, name, GuidUtility.FormatAsRegistryGuid(value));

        }

        /// <summary>
        /// Guid, int, string, bool and enum types are parsed. Any other type throws
        /// NotSupportedException, but only when text is present, because a missing tag or empty
        /// Value returns null first. Parse errors, such as FormatException from Int32.Parse on
        /// "abc" or ArgumentException from Enum.Parse on an unknown name, reach the caller.
        /// </summary>
        public static object ReadTaggedValue(Type type, Element element, string name)
        {
            var strValue = GetTaggedValue(element, name);
            if (!string.IsNullOrEmpty(strValue))
            {
                if (type == typeof(Guid))
                {
                    return new Guid(strValue);
                }
                if (type == typeof(int))
                {
                    return Int32.Parse(strValue);
                }
                if (type == typeof(string))
                {
                    return strValue;
                }
                if (type == typeof(bool))
                {
                    return Convert.ToBoolean(strValue);
                }
                if (type.IsEnum)
                {
                    return Enum.Parse(type, strValue);
                }
                throw new NotSupportedException(string.Format("Reading tagged values of type: {0} is not supported by this method", type.FullName));
            }
            return null;
        }

        /// <summary>
        /// Only InvalidCastException is caught, so parse errors and NotSupportedException still
        /// escape. Example: ReadTaggedValue(element, "Left", 32) gives 32 when the tag is missing
        /// or empty, and 15 when it holds "15".
        /// </summary>
        public static T ReadTaggedValue<T>(this Element element, string name, T defaultValue)
        {
            try
            {
                var result = ReadTaggedValue(typeof(T), element, name);
                if (result != null)
                {
                    return (T) result;
                }
            }
            catch (InvalidCastException)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// default(T) is the fallback, e.g. 0 for int, null for string and Guid.Empty for Guid.
        /// </summary>
        public static T ReadTaggedValue<T>(this Element element, string name)
        {
            return ReadTaggedValue(element, name, default(T));
        }

        /// <summary>
        /// Reads the "Left" and "Top" tags written by WritePointTaggedValue, each defaulting to 32
        /// when missing or empty.
        /// </summary>
        public static Point ReadPointTaggedValue(this Element element)
        {
            var left = ReadTaggedValue(element, "Left", 32);
            var top = ReadTaggedValue(element, "Top", 32);
            return new Point(left, top);
        }

        /// <summary>
        /// Missing or empty text returns defaultValue without calling PaddingSerializer; otherwise
        /// the default is passed on to it.
        /// </summary>
        public static Padding ReadPaddingTaggedValue(this Element element, string name, Padding defaultValue)
        {
            var strValue = ReadTaggedValue<string>(element, name, "");
            if (!String.IsNullOrEmpty(strValue))
            {
                return PaddingSerializer.DeserializePadding(strValue, defaultValue);
            }
            return defaultValue;
        }

        public static void WritePaddingTaggedValue(this Element element, string name, Padding padding)
        {
            WriteTaggedValue(element, name, PaddingSerializer.SerializePadding(padding));
        }

        /// <summary>
        /// Unlike the padding reader, this passes no default to ColorSerializer; defaultValue is
        /// used only when the tag text is missing or empty.
        /// </summary>
        public static Color ReadColorTaggedValue(this Element element, string name, Color defaultValue)
        {
            var strValue = ReadTaggedValue<string>(element, name, "");
            if (!String.IsNullOrEmpty(strValue))
            {
                return ColorSerializer.DeserializeColor(strValue);
            }
            return defaultValue;
        }

        public static void WriteColorTaggedValue(this Element element, string name, Color color)
        {
            WriteTaggedValue(element, name, ColorSerializer.SerializeColor(color));
        }

        /// <summary>
        /// Reads the "Width" and "Height" tags written by WriteSizeTaggedValue, each also
        /// defaulting to 32.
        /// </summary>
        public static Size ReadSizeTaggedValue(this Element element)
        {
            var width= ReadTaggedValue(element, "Width", 32);
            var height = ReadTaggedValue(element, "Height", 32);
            return new Size(width, height);
        }

        public static void WritePointTaggedValue(this Element element, Point location)
        {
            WriteTaggedValue(element, "Left", location.X);
            WriteTaggedValue(element, "Top", location.Y);
        }

        public static void WriteSizeTaggedValue(this Element element, Size size)
        {
            WriteTaggedValue(element, "Width", size.Width);
            WriteTaggedValue(element, "Height", size.Height);
        }

        /// <summary>
        /// Decodes Notes as base64. A missing tag gives null, as does any decoding exception, such
        /// as null or malformed Notes. An empty Notes decodes to an empty array.
        /// </summary>
        public static byte[] ReadBytesTaggedValue(this Element element, string name)
        {
            var tag = element.Tags.ByName(name);
            if (tag!=null)
            {
                try
                {
                    return Convert.FromBase64String(tag.Notes);
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Value takes text as given, without SetTaggedValue's 126-character cut. Null or empty
        /// bytes store "" in Notes, which ReadBytesTaggedValue later returns as an empty array
        /// rather than null.
        /// </summary>
        public static void WriteBytesTaggedValue(this Element element, string name, string text, byte[] bytes)
        {
            if (element.Tags == null)
            {
                element.Tags = new List<Tag>();
            }
            var tag = element.Tags.ByName(name);
            if (tag==null)
            {
                tag = new Tag {Name = name, Element = element};
                element.Tags.Add(tag);
            }
            tag.Value = text;
            if (bytes != null && bytes.Length>0)
            {
                tag.Notes = Convert.ToBase64String(bytes);
            }
            else
            {
                tag.Notes = "";
            }
        }


        /// <summary>
        /// The font text is formatted in the current culture and prefixed with that culture's name,
        /// so text written under en-US starts with "en-US:". ReadFontTaggedValue uses the prefix to
        /// parse with the same separators.
        /// </summary>
        public static void WriteFontTaggedValue(this Element element, string name, Font font)
        {
            var converter = new FontConverter();
            var value = converter.ConvertTo(null, CultureInfo.CurrentCulture, font, typeof(string));

            WriteRegionalTaggedValue(element, name, (string) value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Writes through WriteTaggedValue and so SetTaggedValue, so the prefix counts toward the
        /// 126-character limit.
        /// </summary>
        private static void WriteRegionalTaggedValue(Element element, string name, string value, CultureInfo culture)
        {
            value = culture.Name + ":" + value;

            WriteTaggedValue(element, name, value);
        }

        private static string ReadRegionalTaggedValue(Element element, string name, out CultureInfo culture)
        {
            // A missing tag reads as "", which comes back as "" with the current thread culture.
            // Text without a colon is likewise returned whole with the current culture.
            var result = ReadTaggedValue(element, name, "");

            if (result.Length > 0)
            {
                int pos = result.IndexOf(":");
                // The invariant culture's name is empty, so its prefix is the bare ":"; the
                // "culture:" prefix holds no other colon, as the font text follows it.
                if (pos>=0)
                {
                    // Example: "fr-FR:Arial" gives culture fr-FR and text "Arial". An unknown name
                    // throws CultureNotFoundException, which derives from ArgumentException.
                    var cultureName = result.Substring(0, pos);
                    // Ok, its a a regionalized value.
                    try
                             
                    {
                        culture = new CultureInfo(cultureName);
                    }
                    catch (ArgumentException)
                    {
                        // If we get a bad culture name, just default to the current culture.
                        culture = Thread.CurrentThread.CurrentCulture;
                    }

                    return result.Substring(pos + 1);
                }
            }

            culture = Thread.CurrentThread.CurrentCulture;
            return result;
        }

        /// <summary>
        /// Attempts to parse the specified tagged value as a font.
        /// </summary>
        public static Font ReadFontTaggedValue(this Element element, string name, Font defaultValue)
        {
            var text = ReadRegionalTaggedValue(element, name, out var culture);
            
            Font result = null;
            var converter = new FontConverter();
            try
            {
                // The first attempt parses under the culture from the prefix; an exception leaves
                // result null.
                result = (Font) converter.ConvertFromString(null, culture, text);
            }
            catch (Exception)
            {
            }
            // HACKHACK: .NET will sometimes not throw an exception, but will return a bogus font so we add an additional check to see if that happens.
            if (result == null || !text.Contains(result.Name))
            {
                try
                {
                    // The retry parses with the invariant culture, ignoring the culture from the
                    // prefix.
                    result = (Font) converter.ConvertFromInvariantString(text);
                }
                catch (Exception)
                {
                }
            }
                        
            // If result is still null after both attempts, defaultValue is returned.
            return result ?? defaultValue;
        }
        /// <summary>
        /// Only TaggedValueNotes is handled; any other property type throws
        /// NotImplementedException, so the element fields GetPropertyValue reads cannot be written
        /// here. value goes through Convert.ToString, with null becoming "". Notes takes it whole,
        /// and Value is left untouched.
        /// </summary>
        public static void SetPropertyValue(this Element element, EaProperty property, object value)
        {
            Tag tag;
            switch (property.PropertyType)
            {
                case Utils.EaPropertyType.TaggedValueNotes:
                    {
                        if (element.Tags == null)
                        {
                            element.Tags = new List<Tag>();
                        }
                        tag = element.Tags.ByName(property.PropertyName);
                        if (tag == null)
                        {
                            tag = new Tag {Name = property.PropertyName, Element = element};
                            element.Tags.Add(tag);
                        }
                        tag.Notes = Convert.ToString(value);
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }
            
        }
    }
}
