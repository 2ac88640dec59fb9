using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using Castle.Windsor;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Config;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Dialogs.Options;
using ScreenArchitect.Store.ControlBuilder;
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
            _bootStrapper = new BootStrapper(AddinEnvironment.StandAlone, AppDomain.CurrentDomain.BaseDirectory, BootStrapper.DefaultStandAloneConfigFile, false);
            Link = Container.Resolve<IEnterpriseArchitectLink>();
            Link.Connect();
            Link.OpenProject(repository);

            var elements = Container.Resolve<IElementRepository>();
            var toElement = Container.Resolve<IControlToElementConverter>();
            toElement.RegisterContributor(new TableToElementContributor(elements));
            toElement.RegisterContributor(new GroupBoxToElementContributor());
            toElement.RegisterContributor(new PanelToElementContributor());
            toElement.RegisterContributor(new ButtonToElementContributor());
            var toControl = Container.Resolve<IElementToControlConverter>();
            toControl.RegisterContributor(new ElementToTableContributor(elements));
            toControl.RegisterContributor(new ElementToGroupBoxContributor());
            toControl.RegisterContributor(new ElementToPanelContributor());
            toControl.RegisterContributor(new ElementToButtonContributor());
        }

        public IWindsorContainer Container
        {
            get { return _bootStrapper.Container; }
        }

        public IEnterpriseArchitectLink Link { get; private set; }

        /// <summary>
        /// A new package under the root model, added through PackageStore.
        /// </summary>
        public Package NewPackage()
        {
            var store = Container.Resolve<PackageStore>();
            var model = store.GetPackages().Single(p => p.Name == "Model");
            var package = new Package { Name = "P" + Guid.NewGuid().ToString("N") };
            model.Packages.Add(package);
            store.Save(model);
            return package;
        }

        public Screen NewScreen(Package package, string name)
        {
            return new Screen { Name = name, Size = new Size(640, 480), Package = package };
        }

        public long Scalar(string sql)
        {
            using (UnitOfWork.Start())
            {
                return Orm.Store.Scalar(sql);
            }
        }

        public void Dispose()
        {
            Link.CloseProject();
            _bootStrapper.Dispose();
        }
    }

    public class ScreenStoreTests
    {
        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Screen_with_nested_containers_attached_properties_and_links_is_saved_loaded_and_deleted(string repository)
        {
            using (var project = new OpenProject(repository))
            {
                var package = project.NewPackage();
                var target = project.NewScreen(package, "Target");
                var screens = project.Container.Resolve<ScreenRepository>();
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
                table.SetPosition(cancel, new CellPosition(1, 2));
                panel.Controls.Add(table);
                panel.Controls.Add(group);
                screen.Controls.Add(panel);
                screens.Save(screen);

                var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id);
                Assert.Equal(Color.LightBlue.ToArgb(), loaded.BackColor.ToArgb());
                Assert.Equal(package.InternalKey, loaded.Package.InternalKey);
                var loadedPanel = (PanelControl)loaded.Controls.Single();
                Assert.Equal(new Rectangle(10, 20, 300, 200), new Rectangle(loadedPanel.Location, loadedPanel.Size));
                var loadedTable = (TableControl)loadedPanel.Controls[0];
                var loadedGroup = (GroupBoxControl)loadedPanel.Controls[1];
                Assert.Equal(new[] { "ok", "help" }, loadedGroup.Controls.Select(c => c.Name));
                var loadedOk = (ButtonControl)loadedGroup.Controls[0];
                Assert.Equal(LinkType.Screen, loadedOk.Link.Type);
                Assert.Equal(target.Id, loadedOk.Link.ScreenId);
                Assert.Equal("Target", loadedOk.Link.ToString());
                Assert.Equal("http://example.org/help", ((ButtonControl)loadedGroup.Controls[1]).Link.Url);
                var position = loadedTable.GetPosition(loadedTable.Controls.Single());
                Assert.Equal(new[] { 1, 2 }, new[] { position.Row, position.Column });
                Assert.Equal(ok.InternalKey, loadedOk.InternalKey);

                group.Controls.Remove(help);
                screens.Save(screen);
                Assert.Equal(0, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'help' AND package_id = " + package.PackageId));
                Assert.Single(((GroupBoxControl)((PanelControl)project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls[0]).Controls[1]).Controls);

                screens.Delete(screen);
                Assert.Null(project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id));
                Assert.Equal(0, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'Login' AND package_id = " + package.PackageId));
            }
        }
    }
}
