/*
 * A named SectionContainer whose output is what FlushSectionsTo writes for its sections. ToString
 * renders that same text through a StringWriter.
 */
using System;
using System.IO;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{

    public class Template : SectionContainer
    {
        public Template()
        {
        }

        /// <summary>
        /// Requires a non-empty name, while the parameterless constructor leaves Name null.
        /// </summary>
        public Template(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            using (StringWriter writer = new StringWriter())
            {
                WriteTo(writer);
                return writer.ToString();
            }
        }

        public void WriteTo(TextWriter output)
        {
            FlushSectionsTo(output);
        }
    }
}
