/*
 * Integration tests that open a real repository through the stand-alone program's container and
 * check how screens, packages, the node tree, information flows and preview images are stored,
 * reloaded and deleted. OpenProject builds the container, connects and opens the repository,
 * registers a toolbox, and closes everything on Dispose, so each test wraps its work in a using
 * block. Most assertions reload through the model or node repositories, or count rows with raw SQL
 * through OpenProject.Scalar. Theories fed by Orm.Store.Both run once per repository that member
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using System.Drawing.Design;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Dialogs.Options;
using ScreenArchitect.Store.ControlBuilder;
using ScreenArchitect.Tests.Core;
using Xunit;
using Package = JALMENIA.ScreenArchitect.PrototypeModel.Package;

namespace ScreenArchitect.Tests.Store
{
    /// <summary>
    /// The stand-alone program's container with a repository opened through the host stand-in,
    /// and the contributors the standard controls plugin registers for the controls used here.
    /// </summary>
    public sealed class OpenProject : IDisposable
    {
        private readonly BootStrapper _bootStrapper;

        public OpenProject(string repository)
        {
            // The boot strapper has to exist first, because Container, and so every resolve below,
            // reads its container.
            _bootStrapper = new BootStrapper(AddinEnvironment.StandAlone, AppDomain.CurrentDomain.BaseDirectory, BootStrapper.DefaultStandAloneConfigFile, false);
            Link = Container.Resolve<IEnterpriseArchitectLink>();
            // Connect runs before OpenProject, so the repository is opened over a link that is
            // already connected.
            Link.Connect();
            Link.OpenProject(repository);

            // The main window registers its toolbox; with it the plugins install their contributors and renderers.
            Toolbox = new Toolbox();
            // The same toolbox instance serves both service interfaces, so lookups and
            // registrations made through either interface reach one toolbox.
            Container.Register(Component.For<IToolboxService, IToolboxRegister>().Instance(Toolbox));
        }

        public IWindsorContainer Container
        {
            get { return _bootStrapper.Container; }
        }

        public IEnterpriseArchitectLink Link { get; private set; }

        public Toolbox Toolbox { get; private set; }

        /// <summary>
        /// A new package under the root model, added through PackageStore.
        /// </summary>
        public Package NewPackage()
        {
            // Single throws unless exactly one root package is named "Model", so a repository
            // without it, or with two, fails here rather than later.
            var store = Container.Resolve<PackageStore>();
            var model = store.GetPackages().Single(p => p.Name == "Model");
            // The "N" format gives 32 hex digits with no dashes, so each call makes a name that
            // does not clash with packages left by earlier runs in a shared repository.
            var package = new Package { Name = "P" + Guid.NewGuid().ToString("N") };
            model.Packages.Add(package);
            // The parent model is saved, not the new package, so the package is stored as part of
            // the model's package list.
            store.Save(model);
            return package;
        }

        public Screen NewScreen(Package package, string name)
        {
            // The 640 by 480 size is the one the preview image test later passes to the diagram
            // store.
            return new Screen { Name = name, Size = new Size(640, 480), Package = package };
        }

        public long Scalar(string sql, params object[] values)
        {
            // The query runs inside its own unit of work, which ends when the result is returned,
            // so callers need none of their own.
            using (UnitOfWork.Start())
            {
                return Orm.Store.Scalar(sql, values);
            }
        }

        public void Dispose()
        {
            // The project is closed before the boot strapper is disposed, while the container that
            // owns the link still exists.
            Link.CloseProject();
            _bootStrapper.Dispose();
        }
    }

    /// <summary>
    /// Records the status bar texts, as the main window's status bar shows them.
    /// </summary>
    public class RecordingStatusMessageController : IStatusMessageController
    {
        public readonly List<string> Messages = new List<string>();

        public void SetStatus(string message) => Messages.Add(message);
        /// <summary>
        /// The suffix tells this call apart from SetStatus in the recorded list, so a test can
        /// check which of the two calls each message came through.
        /// </summary>
        public void SetStatusAndResetToReadyAfterDelay(string message) => Messages.Add(message + " (then ready)");
    }

    public class ScreenStoreTests
    {
        [Fact]
        public void Saving_a_screen_reports_its_progress_in_the_status_bar()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var status = new RecordingStatusMessageController();
                // The recorder is registered before ScreenRepository is resolved on the next line,
                // so the status messages reach it.
                project.Container.Register(Component.For<IStatusMessageController>().Instance(status));

                project.Container.Resolve<ScreenRepository>().Save(project.NewScreen(project.NewPackage(), "Reported"));

                // The list is matched in order and in full, so an extra, missing or reordered
                // status text fails the test; only the last message should come through the
                // delayed reset to ready.
                Assert.Equal(new[] { "Screen Reported - Converting screen to elements...", "Screen Reported - Commiting screen changes...",
                                     "Screen Reported - Save completed (then ready)" }, status.Messages);
            }
        }

        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Screen_with_nested_containers_attached_properties_and_links_is_saved_loaded_and_deleted(string repository)
        {
            using (var project = new OpenProject(repository))
            {
                var package = project.NewPackage();
                var target = project.NewScreen(package, "Target");
                var screens = project.Container.Resolve<ScreenRepository>();
                // The target is saved first so that it has an Id for the Link built from it below.
                screens.Save(target);

                var screen = project.NewScreen(package, "Login");
                screen.BackColor = Color.LightBlue;
                var panel = new PanelControl { Name = "panel1", Location = new Point(10, 20), Size = new Size(300, 200) };
                var group = new GroupBoxControl { Name = "group1", SortOrder = 1 };
                var ok = new ButtonControl { Name = "ok", Text = "OK", Link = new Link(target) };
                var help = new ButtonControl { Name = "help", Link = new Link("http://example.org/help"), SortOrder = 1 };
                group.Controls.Add(ok);
                group.Controls.Add(help);
                var table = new TableControl { Name = "table1" };
                var cancel = new ButtonControl { Name = "cancel" };
                table.Controls.Add(cancel);
                // The cancel button is placed at row 1, column 2; the reloaded table must give
                // back the same cell.
                table.SetPosition(cancel, new CellPosition(1, 2));
                panel.Controls.Add(table);
                panel.Controls.Add(group);
                screen.Controls.Add(panel);
                // The whole tree of panel, table, group box and buttons is stored by one save of
                // the screen.
                screens.Save(screen);

                var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id);
                Assert.Equal(Color.LightBlue.ToArgb(), loaded.BackColor.ToArgb());
                Assert.Equal(package.InternalKey, loaded.Package.InternalKey);
                var loadedPanel = (PanelControl)loaded.Controls.Single();
                Assert.Equal(new Rectangle(10, 20, 300, 200), new Rectangle(loadedPanel.Location, loadedPanel.Size));
                // The table is expected before the group box, which fits the order they were added
                // in and the group's SortOrder of 1.
                var loadedTable = (TableControl)loadedPanel.Controls[0];
                var loadedGroup = (GroupBoxControl)loadedPanel.Controls[1];
                Assert.Equal(new[] { "ok", "help" }, loadedGroup.Controls.Select(c => c.Name));
                var loadedOk = (ButtonControl)loadedGroup.Controls[0];
                Assert.Equal(LinkType.Screen, loadedOk.Link.Type);
                Assert.Equal(target.Id, loadedOk.Link.ScreenId);
                // A screen link prints as the name of its target screen, so this also checks that
                // the target was resolved on load.
                Assert.Equal("Target", loadedOk.Link.ToString());
                Assert.Equal("http://example.org/help", ((ButtonControl)loadedGroup.Controls[1]).Link.Url);
                var position = loadedTable.GetPosition(loadedTable.Controls.Single());
                Assert.Equal(new[] { 1, 2 }, new[] { position.Row, position.Column });
                // The loaded button keeps the original InternalKey, which ties the in-memory
                // controls to their stored elements when the same screen object is saved again
                // below.
                Assert.Equal(ok.InternalKey, loadedOk.InternalKey);

                group.Controls.Remove(help);
                screens.Save(screen);
                // A count of zero shows the removed button's element was deleted from the package,
                // not just detached from the group.
                Assert.Equal(0, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'help' AND package_id = ?", package.PackageId));
                Assert.Single(((GroupBoxControl)((PanelControl)project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls[0]).Controls[1]).Controls);

                // Clearing the attached property sets drops the table cell position given to
                // cancel above; the reload has to show no attached properties at all.
                cancel.AttachedProperties.Sets.Clear();
                screens.Save(screen);
                var reloadedTable = (TableControl)((PanelControl)project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls[0]).Controls[0];
                Assert.True(reloadedTable.Controls.Single().AttachedProperties.IsEmpty);

                screens.Delete(screen);
                // After Delete, Get returns null rather than a stale screen, and the SQL below
                // checks that the screen's own element row is gone.
                Assert.Null(project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id));
                Assert.Equal(0, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'Login' AND package_id = ?", package.PackageId));
            }
        }

        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Packages_are_added_renamed_and_deleted_through_the_host_and_the_node_tree_follows(string repository)
        {
            using (var project = new OpenProject(repository))
            {
                var nodes = project.Container.Resolve<INodeRepository>();
                var model = nodes.GetNodes().Single(n => n.Name == "Model");
                var store = project.Container.Resolve<PackageStore>();

                var package = project.NewPackage();
                // The new package must be stored directly under the root model, found by its
                // unique name and the model node's Id.
                Assert.Equal(1, project.Scalar("SELECT COUNT(*) FROM t_package WHERE name = ? AND parent_id = ?", package.Name, model.Id));
                // Node Guids are compared with the package's InternalKey cast to Guid, which is
                // the link between the two views of the same package.
                Assert.Contains(nodes.GetChildren(model), n => n.Guid == (Guid)package.InternalKey && n.Name == package.Name);

                var renamed = store.GetPackage((Guid)package.InternalKey);
                renamed.Name = package.Name + "-renamed";
                // The rename is made on a copy fetched by Guid, not on the package object
                // NewPackage returned, so the save has to find the stored package by its key.
                store.Save(renamed);
                Assert.Equal(1, project.Scalar("SELECT COUNT(*) FROM t_package WHERE name = ?", renamed.Name));
                Assert.Contains(nodes.GetChildren(model), n => n.Name == renamed.Name);

                store.Delete(renamed);
                // Both checks follow Delete: no row with the renamed name remains, and the node
                // tree no longer lists it under the model.
                Assert.Equal(0, project.Scalar("SELECT COUNT(*) FROM t_package WHERE name = ?", renamed.Name));
                Assert.DoesNotContain(nodes.GetChildren(model), n => n.Name == renamed.Name);
            }
        }

        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Node_store_lists_packages_and_screens_and_a_renamed_screen_follows(string repository)
        {
            using (var project = new OpenProject(repository))
            {
                var nodes = project.Container.Resolve<INodeRepository>();
                var model = nodes.GetNodes().Single(n => n.Name == "Model");
                var package = project.NewPackage();
                var packageNode = nodes.GetChildren(model).Single(n => n.Guid == (Guid)package.InternalKey);
                // A fresh package has no child nodes, so the single child found after saving is
                // the new screen.
                Assert.Empty(nodes.GetChildren(packageNode));

                var screen = project.NewScreen(package, "Orders");
                var screens = project.Container.Resolve<ScreenRepository>();
                screens.Save(screen);
                Assert.Equal("Orders", nodes.GetChildren(packageNode).Single().Name);

                var store = project.Container.Resolve<INodeStore>();
                // The flat node list must carry the parent link as ParentGuid and the package's
                // PackageId as its Id.
                Assert.Contains(store.GetAllNodes(), n => n.Guid == packageNode.Guid && n.ParentGuid == model.Guid && n.Id == package.PackageId);
                var screenNode = (ScreenNode)store.GetChildren(packageNode).Single();
                // The screen node's ArtifactId, Guid and ParentGuid must match the screen's Id,
                // its key and its package node.
                Assert.Equal(new object[] { "Orders", screen.Id, (Guid)screen.InternalKey, packageNode.Guid },
                    new object[] { screenNode.Name, screenNode.ArtifactId, screenNode.Guid, screenNode.ParentGuid });
                Assert.Contains(store.GetNodes(), n => n.Name == "Model");

                screen.Name = "Invoices";
                screens.Save(screen);
                Assert.Equal("Invoices", nodes.GetChildren(packageNode).Single().Name);
                // Exactly one row with the new name shows the rename updated the existing element
                // instead of adding a second one.
                Assert.Equal(1, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'Invoices' AND package_id = ?", package.PackageId));
            }
        }

        [Theory]
        [InlineData(InformationFlowGenerationMode.DontGenerate, 0, 0)]
        [InlineData(InformationFlowGenerationMode.GenerateWithFlowFromControl, 1, 0)]
        [InlineData(InformationFlowGenerationMode.GenerateWithFlowFromScreen, 0, 1)]
        public void Screen_links_give_information_flows_as_the_setting_says(InformationFlowGenerationMode mode, int fromControl, int fromScreen)
        {
            var settings = OptionsDialogTests.UserSettings;
            // The mode is written into the shared user settings before the project is opened, so
            // the store reads it during the saves below.
            settings["InformationFlowGenerationMode"] = mode.ToString();
            try
            {
                using (var project = new OpenProject(Orm.Store.Postgres))
                {
                    var package = project.NewPackage();
                    var target = project.NewScreen(package, "Target");
                    var screens = project.Container.Resolve<ScreenRepository>();
                    screens.Save(target);
                    var screen = project.NewScreen(package, "Start");
                    screen.Controls.Add(new ButtonControl { Name = "go", Link = new Link(target) });
                    screens.Save(screen);
                    // The screen is saved twice, so the expected counts of 0 or 1 also show that a
                    // repeated save adds no second flow.
                    screens.Save(screen);

                    // Counts information flow connectors whose start element lies in the test
                    // package and has the given name: the button "go" for flows from the control,
                    // the screen "Start" for flows from the screen.
                    const string flows = "SELECT COUNT(*) FROM t_connector c JOIN t_object s ON s.object_id = c.start_object_id WHERE c.connector_type = 'InformationFlow' AND s.package_id = ? AND s.name = ?";
                    Assert.Equal(fromControl, project.Scalar(flows, package.PackageId, "go"));
                    Assert.Equal(fromScreen, project.Scalar(flows, package.PackageId, "Start"));
                }
            }
            finally
            {
                // Reload is in finally, so it runs even when an assertion throws.
                settings.Reload();
            }
        }

        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Preview_image_is_stored_found_by_name_and_shown_on_the_screen_diagram(string repository)
        {
            using (var project = new OpenProject(repository))
            {
                var package = project.NewPackage();
                var screen = project.NewScreen(package, "Preview");
                project.Container.Resolve<ScreenRepository>().Save(screen);

                var images = project.Container.Resolve<IImageStore>();
                var image = new ProjectImage { Name = "preview-" + screen.Id + ".png", Type = "Bitmap", Image = new Bitmap(64, 48) };
                using (UnitOfWork.Start())
                {
                    // The image gets its ImageId from this save, and the lookups and the diagram
                    // update below use that id.
                    images.SaveImage(image);
                }
                using (UnitOfWork.Start())
                {
                    // The name is searched without the ".png" stored in the image's name, and the
                    // image must still be found.
                    var found = images.FindImage("preview-" + screen.Id);
                    Assert.Equal(image.ImageId, found.ImageId);
                    Assert.Equal(new Size(64, 48), found.Image.Size);
                    // An id of -1 matches no image and gives null instead of throwing.
                    Assert.Null(images.FindImage(-1));
                }

                var diagrams = project.Container.Resolve<DiagramStore>();
                diagrams.UpdateDiagramForScreen(screen, image.ImageId.Value, 640, 480);
                // The diagram is updated a second time with half the size, and the query below
                // looks for the bounds that go with that second call.
                diagrams.UpdateDiagramForScreen(screen, image.ImageId.Value, 320, 240);
                const string objects = "SELECT COUNT(*) FROM t_diagramobjects o JOIN t_diagram d ON d.diagram_id = o.diagram_id WHERE d.name = 'Preview' AND d.package_id = ? AND o.rectright = 420 AND o.rectbottom = -340 AND o.objectstyle LIKE ?";
                // Exactly one object of the Preview diagram in this package must have the queried
                // bounds and name the image's id in its style.
                Assert.Equal(1, project.Scalar(objects, package.PackageId, "%ImageID=" + image.ImageId + ";%"));
            }
        }
    }
}
