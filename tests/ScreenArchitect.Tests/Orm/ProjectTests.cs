/*
 * Runs Project against each test store. It opens the database and adds a package, a status type
 * and a requirement in one transaction, then checks the name lists. It updates the package and
 * deletes the requirement in a second transaction and verifies both in a third. A random suffix
 * keeps names unique in a database shared between runs.
 */
using System;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Projects;
using Xunit;

namespace ScreenArchitect.Tests.Orm
{
    public class ProjectTests
    {
        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Project_opens_queries_adds_updates_deletes_and_lists_names(string repository)
        {
            using (var project = new Project())
            {
                project.OpenDatabase(repository);
                var suffix = Guid.NewGuid().ToString("N");
                var package = new Package { Name = "P" + suffix };

                // The package's parent is the "Model" root, looked up inside the transaction.
                project.Transactional(p =>
                {
                    package.Parent = p.Models.Single(m => m.Name == "Model");
                    p.AddToPackages(package);
                    p.AddToStatusTypes(new StatusType { Name = "Status" + suffix });
                    p.AddToElements(new Element { Type = "Requirement", Name = "R", Package = package, Stereotype = "Kind" + suffix, Priority = "Urgent" + suffix, Status = "Open" + suffix });
                });

                // The status names include both the added status type and the requirement's own
                // Status value.
                Assert.Contains("Status" + suffix, project.GetAllStatusTypeNames());
                Assert.Contains("Open" + suffix, project.GetAllStatusTypeNames());
                Assert.Contains("Kind" + suffix, project.GetAllRequirementTypeNames());
                var priorities = project.GetAllPriorityNames();
                // "High" is present without this test adding it, alongside the requirement's new
                // priority.
                Assert.Contains("High", priorities);
                Assert.Contains("Urgent" + suffix, priorities);

                // Querying outside Transactional throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => project.Packages.ToList());
                project.Transactional(p =>
                {
                    var stored = p.Packages.Single(x => x.Name == package.Name);
                    Assert.Equal(stored.Guid, p.GetElementForPackage(stored).Guid);
                    stored.Notes = "changed";
                    p.Update(stored);
                    p.Delete(p.Elements.Single(e => e.Package == stored && e.Type == "Requirement"));
                });
                // A separate transaction reads back, so the update and the delete must have been
                // committed.
                project.Transactional(p =>
                {
                    Assert.Equal("changed", p.Packages.Single(x => x.Name == package.Name).Notes);
                    Assert.False(p.Elements.Any(e => e.Package.Name == package.Name && e.Type == "Requirement"));
                });
            }
        }
    }
}
