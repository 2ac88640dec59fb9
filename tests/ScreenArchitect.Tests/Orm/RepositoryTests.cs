/*
 * Exercises the repositories against both test stores through Store.Connect. Writes happen inside
 * With.Transaction, and reads happen in a new UnitOfWork, so the results come back through loading
 * rather than from the objects just saved. The tests cover an element tree and its tags loaded by
 * id, guid and artifact id; the package tree queries; roots stored with zero parents; image lookup
 * by name prefix; connectors with tags and cardinalities; and commit and rollback.
 */
using System;
using System.Linq;
using AlviTec.EnterpriseArchitect.API;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using AlviTec.EnterpriseArchitect.API.Transactions;
using Xunit;

namespace ScreenArchitect.Tests.Orm
{
    public class RepositoryTests
    {
        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Element_is_loaded_with_its_children_and_tags_by_id_guid_and_artifact_id(string repository)
        {
            using (Store.Connect(repository))
            {
                var package = Store.NewPackage();
                var artifactId = Guid.NewGuid();
                var screen = new Element { Name = "Screen", Package = package };
                // All three saves share one transaction, building screen → panel → button, two
                // levels deep.
                With.Transaction(() =>
                {
                    var elements = new ElementRepository();
                    // The artifact id is stored as a tag in registry GUID format, which
                    // GetElementByArtifactId searches.
                    screen.AddTag(StandardTaggedValueNames.ArtifactId, artifactId.FormatAsRegistryGuid());
                    elements.Save(screen);
                    var panel = elements.Save(new Element { Name = "Panel", Parent = screen, Package = package });
                    var button = new Element { Name = "Button", Parent = panel, Package = package };
                    button.AddTag("Text", "OK");
                    elements.Save(button);
                });

                using (UnitOfWork.Start())
                {
                    var elements = new ElementRepository();
                    // All three lookups must return the same element with its children and tags
                    // loaded.
                    foreach (var loaded in new[] { elements.Get(screen.Id), elements.Get(screen.Guid), elements.GetElementByArtifactId(artifactId) })
                    {
                        Assert.Equal(screen.Id, loaded.Id);
                        // Single at each level requires exactly one panel under the screen and one
                        // button under the panel.
                        var button = loaded.Children.Single().Children.Single();
                        Assert.Equal("OK", button.TryGetTagByName("Text").Value);
                    }
                    // An unknown artifact id gives null instead of throwing.
                    Assert.Null(elements.GetElementByArtifactId(Guid.NewGuid()));
                    // A blank Element cannot be saved and throws InvalidOperationException.
                    Assert.Throws<InvalidOperationException>(() => elements.Save(new Element()));
                }
            }
        }

        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void New_package_gets_its_element_and_answers_the_tree_queries(string repository)
        {
            using (Store.Connect(repository))
            {
                var package = Store.NewPackage();

                using (UnitOfWork.Start())
                {
                    var packages = new PackageRepository();
                    var model = Store.Model();
                    // Store.NewPackage places the package directly under the model.
                    Assert.Contains(packages.FindAllPackagesWithParentMatchingId(model.Id), p => p.Id == package.Id);
                    Assert.Equal(model.Id, packages.GetParentForPackage(package.Id).Id);
                    // The model has no parent package, so the answer is null.
                    Assert.Null(packages.GetParentForPackage(model.Id));

                    // The package's element has type "Package" and the same name, sits in the
                    // parent model, and keeps the package id as a string in PrivateData1.
                    var element = packages.GetElementForPackage(package);
                    Assert.Equal("Package", element.Type);
                    Assert.Equal(package.Name, element.Name);
                    Assert.Equal(model.Id, element.Package.Id);
                    Assert.Equal(package.Id.ToString(), element.PrivateData1);
                }
            }
        }

        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Roots_store_zero_for_no_parent_and_read_back_as_models(string repository)
        {
            using (Store.Connect(repository))
            {
                var root = new Package { Name = "Root" + Guid.NewGuid().ToString("N") };
                var element = new Element { Name = "Loose" };
                With.Transaction(() =>
                {
                    new PackageRepository().Save(root);
                    element.Package = root;
                    new ElementRepository().Save(element);
                });

                using (UnitOfWork.Start())
                {
                    // A missing parent is stored as 0 in both tables, and the root gets no package
                    // element with its id.
                    Assert.Equal(0, Store.Scalar("SELECT Parent_ID FROM t_package WHERE Package_ID = ?", root.Id));
                    Assert.Equal(0, Store.Scalar("SELECT ParentID FROM t_object WHERE Object_ID = ?", element.Id));
                    Assert.Equal(0, Store.Scalar("SELECT COUNT(*) FROM t_object WHERE Object_Type = 'Package' AND PDATA1 = ?", root.Id.ToString()));
                    // A package whose parent is 0 reads back as a model.
                    Assert.True(new PackageRepository().Get(root.Id).IsModel);
                }

                // The element is deleted before its package.
                With.Transaction(() =>
                {
                    new ElementRepository().Delete(new ElementRepository().Get(element.Id));
                    new PackageRepository().Delete(new PackageRepository().Get(root.Id));
                });
                using (UnitOfWork.Start())
                {
                    Assert.Null(new PackageRepository().Get(root.Id));
                }
            }
        }

        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Images_are_found_by_the_start_of_their_name(string repository)
        {
            using (Store.Connect(repository))
            {
                var name = "preview-" + Guid.NewGuid().ToString("N");
                using (UnitOfWork.Start())
                {
                    // The unit of work is flushed explicitly here, without With.Transaction.
                    new ImageRepository().Save(new Image { Name = name + ".png", Type = "Bitmap", Contents = new byte[] { 137, 80, 78, 71, 0, 255 } });
                    UnitOfWork.Current.Flush();
                }

                using (UnitOfWork.Start())
                {
                    // The name is given without ".png", so the match is on the start of the stored
                    // name.
                    var image = new ImageRepository().TryFindFirstWithName(name);
                    Assert.Equal(name + ".png", image.Name);
                    Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 255 }, image.Contents);
                    Assert.Null(new ImageRepository().TryFindFirstWithName("missing-" + name));
                }
            }
        }

        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Connectors_of_an_element_come_with_their_tags(string repository)
        {
            using (Store.Connect(repository))
            {
                var package = Store.NewPackage();
                var from = new Element { Name = "From", Package = package };
                var to = new Element { Name = "To", Package = package };
                With.Transaction(() =>
                {
                    new ElementRepository().Save(from);
                    new ElementRepository().Save(to);
                    // Only the source cardinality is set, so the destination reads back as Other.
                    var flow = new Connector { Type = "InformationFlow", Start = from, End = to, SourceCardinality = Cardinality.ZeroOrMore };
                    flow.AddTag("ControlId", "button1");
                    new ConnectorRepository().Save(flow);
                });

                using (UnitOfWork.Start())
                {
                    var to2 = new ElementRepository().Get(to.Id);
                    // Looking up from the end element still finds the connector, so an element's
                    // connectors include those that end at it.
                    var flow = new ConnectorRepository().GetConnectorsForElement(to2).Single();
                    Assert.Equal(from.Id, flow.Start.Id);
                    Assert.Equal("button1", flow.TryGetTagByName("ControlId").Value);
                    // ZeroOrMore reads back with the name "0..*".
                    Assert.Equal("0..*", flow.SourceCardinalityName);
                    Assert.Equal(Cardinality.Other, flow.DestinationCardinality);
                }
            }
        }

        [Fact]
        public void Transaction_commits_and_rolls_back()
        {
            // This test runs against Postgres only.
            using (Store.Connect(Store.Postgres))
            {
                var kept = new Package { Name = "Kept" + Guid.NewGuid().ToString("N") };
                var lost = new Package { Name = "Lost" + Guid.NewGuid().ToString("N") };
                With.Transaction(() => new PackageRepository().Save(kept));
                // With.Transaction rethrows the failure after rolling back, so "lost" is not
                // stored while "kept" is.
                Assert.Throws<ApplicationException>(() => With.Transaction(() =>
                {
                    new PackageRepository().Save(lost);
                    throw new ApplicationException("fails");
                }));

                using (UnitOfWork.Start())
                {
                    var names = new PackageRepository().FindAll().Select(p => p.Name).ToList();
                    Assert.Contains(kept.Name, names);
                    Assert.DoesNotContain(lost.Name, names);
                }
            }
        }
    }
}
