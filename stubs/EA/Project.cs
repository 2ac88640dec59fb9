// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
// The host's RTF and HTML reports are replaced by plain files that name the package and list its
// elements, enough to show that the call arrived with the right values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace EA
{
    public class Project
    {
        private readonly Repository _repository;

        internal Project(Repository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Writes a plain text report at fileName.
        /// </summary>
        public void RunReport(string packageGuid, string templateName, string fileName)
        {
            var text = new StringBuilder();
            Package package = Describe(packageGuid, out List<Element> elements);
            text.AppendLine("Package: " + package.Name + " " + package.PackageGUID);
            text.AppendLine("Template: " + templateName);
            text.AppendLine("Elements:");
            foreach (Element element in elements)
            {
                text.AppendLine("  " + element.Name + (string.IsNullOrEmpty(element.Stereotype) ? "" : " <<" + element.Stereotype + ">>"));
            }
            File.WriteAllText(fileName, text.ToString());
        }

        /// <summary>
        /// Writes "index" + extension into exportPath as a simple HTML page and returns its path.
        /// </summary>
        public string RunHTMLReport(string packageGuid, string exportPath, string imageFormat, string style, string extension)
        {
            var html = new StringBuilder();
            Package package = Describe(packageGuid, out List<Element> elements);
            html.AppendLine("<html><head><title>" + WebUtility.HtmlEncode(package.Name) + "</title></head><body>");
            html.AppendLine("<h1>Package " + WebUtility.HtmlEncode(package.Name) + "</h1>");
            html.AppendLine("<table><tr><th>Element</th><th>Stereotype</th></tr>");
            foreach (Element element in elements)
            {
                html.AppendLine("<tr><td>" + WebUtility.HtmlEncode(element.Name) + "</td><td>" + WebUtility.HtmlEncode(element.Stereotype) + "</td></tr>");
            }
            html.AppendLine("</table></body></html>");

            Directory.CreateDirectory(exportPath);
            string fileName = Path.Combine(exportPath, "index" + extension);
            File.WriteAllText(fileName, html.ToString());
            return fileName;
        }

        private Package Describe(string packageGuid, out List<Element> elements)
        {
            Package package = _repository.GetPackageByGuid(packageGuid);
            if (package == null)
            {
                throw new ArgumentException("No package has the GUID " + packageGuid, "packageGuid");
            }
            elements = new List<Element>();
            foreach (object[] row in _repository.Rows(
                "SELECT object_id, name, stereotype FROM t_object WHERE package_id = @p0 ORDER BY COALESCE(tpos, 0), name",
                package.PackageID))
            {
                elements.Add(new Element(Repository.Int(row[0]), Repository.Text(row[1]), Repository.Text(row[2])));
            }
            return package;
        }
    }
}
