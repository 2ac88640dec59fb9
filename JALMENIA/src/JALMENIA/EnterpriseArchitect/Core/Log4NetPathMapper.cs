/*
 * Rewrites the value attribute of every element named file, at any depth of an XML configuration,
 * so that relative paths are combined with parentPath, then returns the serialized document. For
 * example, logs\app.log under C:\Data becomes C:\Data\logs\app.log.
 */
using System;
using System.IO;
using System.Xml;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public static class Log4NetPathMapper
    {
        public static String MapPaths(String xml, string parentPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNodeList allFileAppendersToUpdate = doc.SelectNodes("//file");
            foreach (XmlNode node in allFileAppendersToUpdate)
            {
                XmlAttribute valueAttribute = node.Attributes["value"];
                if (valueAttribute != null)
                {
                    // Empty values, already rooted values, and file elements with no value
                    // attribute are left as they are.
                    if (!String.IsNullOrEmpty(valueAttribute.Value) && !String.IsNullOrEmpty(valueAttribute.Value) && !Path.IsPathRooted(valueAttribute.Value))
                    {
                        valueAttribute.Value = Path.Combine(parentPath, valueAttribute.Value);
                    }
                }
            }
            return doc.OuterXml;
        }
    }
}
