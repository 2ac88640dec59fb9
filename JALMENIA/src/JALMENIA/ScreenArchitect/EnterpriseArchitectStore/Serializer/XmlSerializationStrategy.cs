using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using AlviTec.EnterpriseArchitect.API;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using ScreenArchitect.Store.Utils;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
    /// <summary>
    /// Stores one value as XML in the notes of a single tagged value, always inside a
    /// SerializationContainer of the configured type, so writing and reading must go through the
    /// same instance.
    /// </summary>
    public class XmlSerializationStrategy : AbstractSerializationStrategy
    {
        readonly XmlSerializer _serializer;
        readonly EaProperty _targetProperty;
        ConstructorInfo _wrappedTypeConstructor;

        public XmlSerializationStrategy(Type type, string name)
        {
            // This call also sets _wrappedTypeConstructor, which Wrap depends on, so it has to run
            // in the constructor before any Serialize call.
            _serializer = CreateXmlCollectionBaseSerializer(type);
            _targetProperty = new EaProperty(name, Utils.EaPropertyType.TaggedValueNotes);
        }

        /// <summary>
        /// <see cref="AbstractSerializationStrategy.Serialize"/>
        /// </summary>
        public override void Serialize(object parent, object value)
        {
            var element = (Element) parent;
            // A null value is written as an empty string, and Deserialize turns empty notes back
            // into null.
            string text = "";
            if (value != null)
            {
                text =  Serialize(value);
            }
            TaggedValueUtils.SetPropertyValue(element, _targetProperty, text);
        }

        public string Serialize(object value)
        {
            // We need to wrap the collection we have in a special wrapper, otherwise
            // XmlSerializer will mangle the output.
            // We can then unwrap the result before returning it.
            value = Wrap(value);
            using (var stringWriter = new StringWriter())
            {
                _serializer.Serialize(stringWriter, value);
                return stringWriter.ToString(); 
            }
        }

        /// <summary>
        /// <see cref="AbstractSerializationStrategy.Deserialize"/>
        /// </summary>
        public override object Deserialize(object parent)
        {
            var element = (Element)parent;
            var text = Convert.ToString(TaggedValueUtils.GetPropertyValue(element, _targetProperty));
            // A missing tag and empty notes both come back as null rather than as an empty
            // collection.
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }
            return Deserialize(text);
        }

        public object Deserialize(string text)
        {
            using (var reader = new StringReader(text))
            {
                // Malformed XML makes XmlSerializer throw, and nothing here catches that.
                var rawResult = _serializer.Deserialize(reader);
                return Unwrap(rawResult);
            }
        }

        public static XmlSerializer CreateXmlCollectionBaseSerializer(Type type, string root)
        {
            // Check out http://stackoverflow.com/questions/4111252/xmlserializer-annoyingly-adds-extra-namespace-declarations
            // It seems remarkably difficult to create an Xml serializer that doesn't pollute the output with unwanted things
            // like standard namespace decleations and crazy type prefixes.
            // This function worked for me in the .NET v2 runtime.
            // Just beware that most other solutions seem to work SOME of the time, but then break when you change your .Net version
            // or the data contract you are working with.
            var rootAttribute = new XmlRootAttribute {Namespace = string.Empty, ElementName = root};
            // The root element is named after the root argument and has an empty namespace, so
            // stored text starts with that element name and no namespace.
            var serializer = new XmlSerializer(type, rootAttribute);
            // The namespaces object built here is never passed to the serializer, so it has no
            // effect on the output.
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            return serializer;
        }

        object Wrap(object value)
        {
            var result = (BaseSerializationContainer) _wrappedTypeConstructor.Invoke(new object[0]);
            result.SetValue(value);
            return result;
        }

        object Unwrap(object value)
        {
            // Any rawResult comes from a serializer built for the container type, so this cast
            // holds.
            var serializationContainer = (BaseSerializationContainer) value;
            return serializationContainer.GetValue();
        }

        public XmlSerializer CreateXmlCollectionBaseSerializer(Type type)
        {
            // This looks odd but in .NET 4.0 the Array class no longer supports IList<T>, so we have to wrap arrays and generally
            // any IEnumerable/IList instance to avoid ambigious exceptions when doing generic deserialization of the return values.
            Type wrapperType = typeof (SerializationContainer<object>).GetGenericTypeDefinition();

            var wrappedType = wrapperType.MakeGenericType(new[] {type});

            _wrappedTypeConstructor = wrappedType.GetConstructor(Type.EmptyTypes);
            // Every value of this strategy is stored under a root element named "Contents".
            return CreateXmlCollectionBaseSerializer(wrappedType, "Contents");            
        }
    }
}
