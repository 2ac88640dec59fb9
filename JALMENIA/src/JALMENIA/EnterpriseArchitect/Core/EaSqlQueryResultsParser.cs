/*
 * Turns XML query output into a lazy sequence of EaResult rows. Under the root element, the first
 * child's first child holds the records. Each record's child elements are fields keyed by element
 * name, and each field's text is converted according to its declared type. Because this is an
 * iterator, nothing is parsed until enumeration starts, so malformed XML throws on the first
 * MoveNext, not at the call.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class EaSqlQueryResultsParser
    {
        public IEnumerable<EaResult> EnumerateResults(string xml)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, external entities and DTD references are not fetched while the XML
            // loads.
            document.XmlResolver = null;
            document.LoadXml(xml);
            
            // exit when no results elemens
            if (document.DocumentElement == null || document.DocumentElement.ChildNodes.Count <= 0 ||
                document.DocumentElement.ChildNodes[0].ChildNodes.Count <= 0)
            {
                yield break;
            }
            XmlNode recordsetNode = document.DocumentElement.ChildNodes[0];
            
            XmlNode recordSetDataNode = recordsetNode.ChildNodes[0];

            // process data records
            foreach (XmlNode recordNode in recordSetDataNode)
            {
                var result = new EaResult();
                foreach (XmlNode fieldNode in recordNode)
                {
                    string typeName = GetTypeName(fieldNode);

                    result.SetValue(fieldNode.Name, ConvertToType(fieldNode.InnerText, typeName));
                }

                yield return result;
            }
        }

        private static string GetTypeName(XmlNode node)
        {
            // attempt to get name from node data type attribute
            XmlAttribute typeAttribute = node.Attributes["dt:dt"];
            // Example: a field Object_ID with no dt:dt attribute is typed as string here, then
            // switched to System.Int32 below, so its text 17 becomes the int 17. The suffix check
            // is case-sensitive, so ObjectId stays a string.
            string typeName = typeAttribute == null ? "string" : typeAttribute.Value;

            // EA uses an ID suffix, but nominates the wrong data type for it
            if (node.Name.EndsWith("ID") && typeName == "string")
                typeName = "System.Int32";
            return typeName;
        }

        private static object ConvertToType(string source, string typeName)
        {
            // currently we're only supporting numeric and bytes
            switch (typeName)
            {
                case "System.Int32":
                    return Convert.ToInt32(source);
                case "bin.base64":
                    return Convert.FromBase64String(source);
                default:
                    // Any other type name, including string, returns the raw text.
                    return source;
            }
        }
    }
}
