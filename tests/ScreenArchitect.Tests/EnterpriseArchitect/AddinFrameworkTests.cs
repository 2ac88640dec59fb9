/*
 * Exercises the add-in framework against a repository opened from Orm.Store.Postgres. It covers
 * host callbacks through the logging decorator and router, the stand-alone link's project events,
 * parameterised query and non-query commands, the technology installer, and the event publisher
 * facility in a Windsor container. TestApplication builds its menu on Connected and records what
 * reaches it in Events. RecordingLogger keeps each message so logged calls can be checked, and
 * TestListener collects published subjects. The tests that insert rows delete them again before
 * ending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AlviTec.EnterpriseArchitect.API.Utility;
using Castle.Core.Logging;
using Castle.Core.Resource;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.EnterpriseArchitect.Core;
using ScreenArchitect.EventPublisher;
using Xunit;

namespace ScreenArchitect.Tests.EnterpriseArchitect
{
    public class RecordingLogger : LevelFilteredLogger
    {
        public readonly List<string> Lines = new List<string>();

        /// <summary>
        /// The logger filters at Debug, so debug messages and all more severe ones reach Log.
        /// </summary>
        public RecordingLogger() : base(LoggerLevel.Debug) {}

        protected override void Log(LoggerLevel loggerLevel, string loggerName, string message, Exception exception)
        {
            // Only the message text is kept; the level, logger name and exception are dropped.
            Lines.Add(message);
        }

        public override ILogger CreateChildLogger(string loggerName)
        {
            // Child loggers are this same instance, so messages logged through any child also land
            // in Lines.
            return this;
        }
    }

    /// <summary>
    /// An add-in application with one main menu item, as an add-in builds its menus on Connected.
    /// </summary>
    public class TestApplication : AbstractAddinApplication
    {
        public readonly List<string> Events = new List<string>();
        public readonly ManualResetEvent Disconnect = new ManualResetEvent(false);

        public TestApplication() : base(new CredentialsCache())
        {
            Connected += (s, e) =>
            {
                // The menu is built when the application connects, and the router's menu callbacks
                // then find Run under Tools.
                MenuItem run = MainMenu.Add("&Tools").Add("&Run");
                run.PreparingState += (s2, e2) =>
                {
                    // Run is enabled only while a project is open, and it is always shown checked.
                    e2.MenuItem.IsEnabled = IsProjectOpen;
                    e2.MenuItem.IsChecked = true;
                };
                run.Clicked += (s2, e2) => Events.Add("Clicked " + e2.MenuItem.Name);
            };
            ProjectOpened += (s, e) => Events.Add("Opened");
            ProjectClosing += (s, e) =>
            {
                // The expected events show the close still going through after this cancel: Closed
                // follows with IsProjectOpen false.
                e.Cancel = true;
                Events.Add("Closing " + IsProjectOpen);
            };
            ProjectClosed += (s, e) => Events.Add("Closed " + IsProjectOpen);
            // Dialogs are suppressed only for elements with the screen stereotype.
            // EA_OnContextItemDoubleClicked returns that flag.
            ElementClicked += (s, e) => e.SurpressDialogs = e.Element.Stereotype == "screen";
            // Setting the event lets the test wait for disconnection with a timeout.
            Disconnected += (s, e) => Disconnect.Set();
        }

        public override bool IsFileRepository
        {
            get { return false; }
        }
    }

    public class TestListener : IListener<string>
    {
        public readonly List<string> Received = new List<string>();

        /// <summary>
        /// The constructor takes a dependency so that the facility test can register
        /// ICredentialsCache after the listener.
        /// </summary>
        public TestListener(ICredentialsCache dependency) {}

        public void Handle(string subject)
        {
            Received.Add(subject);
        }
    }

    public class AddinFrameworkTests
    {
        private static EA.Repository OpenRepository()
        {
            var repository = new EA.Repository();
            // If opening fails, the assert message shows the repository's last error.
            Assert.True(repository.OpenFile(Orm.Store.Postgres), repository.GetLastError());
            return repository;
        }

        [Fact]
        public void Host_callbacks_go_through_the_logging_decorator_and_the_router_to_the_application()
        {
            var repository = OpenRepository();
            var application = new TestApplication();
            var logger = new RecordingLogger();
            // Each call passes through the decorator first, which logs it, and then the router,
            // which turns it into application events.
            IAddin addin = new LoggingAddinDecorator(logger, new ApplicationRouterAddin(application));
            var link = new EnterpriseArchitectLinkWrapper(application, new CredentialsCache());
            // An empty string is the result the test expects from connecting.
            Assert.Equal("", addin.EA_Connect(repository));
            // The guid uses the braced upper-case form. The row is inserted by SQL through the
            // link so that the double-click lookup can find it.
            string guid = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            new NonQueryCommand(link, "INSERT INTO t_object (object_type, name, stereotype, ea_guid) VALUES (@type, @name, @stereotype, @guid)")
                .WithParameter("@type", "Class").WithParameter("@name", "Login").WithParameter("@stereotype", "screen")
                .WithParameter("@guid", guid).Go();

            // The top level holds the Tools entry as "-&Tools", and that exact string is then
            // passed as the parent to list its items.
            Assert.Equal(new[] { "-&Tools" }, (string[])addin.EA_GetMenuItems(repository, "MainMenu", ""));
            Assert.Equal(new[] { "&Run" }, (string[])addin.EA_GetMenuItems(repository, "MainMenu", "-&Tools"));
            bool enabled = true, isChecked = false;
            // Before any project is open, Run is disabled but checked. enabled and isChecked start
            // at the opposite values to show that both get written.
            addin.EA_GetMenuState(repository, "MainMenu", "-&Tools", "&Run", ref enabled, ref isChecked);
            Assert.False(enabled);
            Assert.True(isChecked);

            // After EA_FileOpen a project is open, so the same query now reports Run enabled.
            addin.EA_FileOpen(repository);
            addin.EA_GetMenuState(repository, "MainMenu", "-&Tools", "&Run", ref enabled, ref isChecked);
            Assert.True(enabled);
            // A click from a diagram's sub menu is found under the main menu.
            addin.EA_MenuClick(repository, "Diagram", "-&Tools", "&Run");
            // This returns true for the inserted screen element looked up as an element. The same
            // guid looked up as a package returns false.
            Assert.True(addin.EA_OnContextItemDoubleClicked(repository, guid, EA.ObjectType.otElement));
            Assert.False(addin.EA_OnContextItemDoubleClicked(repository, guid, EA.ObjectType.otPackage));
            Assert.False(addin.EA_OnContextItemDoubleClicked(repository, "{00000000-0000-0000-0000-000000000000}", EA.ObjectType.otElement));
            // The event properties are logged, and a later assert looks for Type and Class in one
            // logged line.
            Assert.True(addin.EA_OnPreNewElement(repository, new EA.EventProperties(new EA.EventProperty { Name = "Type", Value = "Class" })));
            addin.EA_FileClose(repository);
            // The inserted row is removed before disconnecting.
            new NonQueryCommand(link, "DELETE FROM t_object WHERE ea_guid = @guid").WithParameter("@guid", guid).Go();
            addin.EA_Disconnect();

            // The test waits up to 5000 ms for Disconnected before checking the recorded events in
            // order.
            Assert.True(application.Disconnect.WaitOne(5000));
            Assert.Equal(new[] { "Opened", "Clicked &Run", "Closing True", "Closed False" }, application.Events);
            Assert.False(application.IsConnected);
            // The decorator wrote a line for the menu click.
            Assert.Contains(logger.Lines, l => l.StartsWith("EA_MenuClick invoked"));
            Assert.Contains(logger.Lines, l => l.Contains("Type") && l.Contains("Class"));
        }

        [Fact]
        public void The_stand_alone_link_opens_a_repository_and_raises_the_project_events()
        {
            var events = new List<string>();
            var link = new StandAloneEnterpriseArchitectLink(new CredentialsCache());
            link.ProjectOpened += (s, e) => events.Add("Opened " + link.IsProjectOpen);
            bool cancel = true;
            link.ProjectClosing += (s, e) =>
            {
                events.Add("Closing");
                e.Cancel = cancel;
            };
            link.ProjectClosed += (s, e) => events.Add("Closed " + link.IsProjectOpen);

            link.Connect();
            // Opening a missing file throws, and the events show it raised no ProjectOpened.
            Assert.Throws<EnterpriseArchitectException>(() => link.OpenProject(Path.Combine(Path.GetTempPath(), "missing.eap")));
            link.OpenProject(Orm.Store.Postgres);
            // The first model of the opened repository is named Model.
            Assert.Equal("Model", ((EA.Package)link.Repository.Models.GetAt(0)).Name);
            // The handler cancels this first close, so the project stays open. With cancel false,
            // the second close goes through.
            link.CloseProject();
            Assert.True(link.IsProjectOpen);
            cancel = false;
            link.CloseProject();
            link.Disconnect();

            // One Opened, two Closing and one Closed: the cancelled close raised no Closed.
            Assert.Equal(new[] { "Opened True", "Closing", "Closing", "Closed False" }, events);
            Assert.False(link.IsConnected);
        }

        [Fact]
        public void Query_and_non_query_commands_inject_their_parameters()
        {
            var application = new TestApplication();
            application.Connect(OpenRepository());
            var link = new EnterpriseArchitectLinkWrapper(application, new CredentialsCache());
            // The apostrophe in the name only works if parameters are passed as values rather than
            // pasted into the SQL text.
            string name = "It's " + Guid.NewGuid();

            new NonQueryCommand(link, "INSERT INTO t_package (name, parent_id, ea_guid) VALUES (@name, @parent, @guid)")
                .WithParameter("@name", name).WithParameter("@parent", 1).WithParameter("@guid", Guid.NewGuid().ToString()).Go();
            var found = new QueryCommand(link, "SELECT package_id AS PackageID, name AS Name FROM t_package WHERE name = @name")
                .WithParameter("@name", name).Go().Single();
            Assert.Equal(name, found["Name"]);
            // The same count is read as long here and as int below, so AsScalar returns the
            // requested type.
            Assert.Equal(1L, new QueryCommand(link, "SELECT COUNT(*) FROM t_package WHERE name = @name").WithParameter("@name", name).AsScalar<long>());

            // The id returned by the query is reused to delete the row, after which the count is
            // zero.
            new NonQueryCommand(link, "DELETE FROM t_package WHERE package_id = @id").WithParameter("@id", found["PackageID"]).Go();
            Assert.Equal(0, new QueryCommand(link, "SELECT COUNT(*) FROM t_package WHERE name = @name").WithParameter("@name", name).AsScalar<int>());
        }

        [Fact]
        public void The_technology_installer_installs_upgrades_and_uninstalls_through_the_host()
        {
            var application = new TestApplication();
            application.Connect(OpenRepository());
            var link = new EnterpriseArchitectLinkWrapper(application, new CredentialsCache());
            // The resource holds a technology document with id SA and version 2.0.
            var installer = new TechnologyInstaller(link, new StaticContentResource("<MDG.Technology><Documentation id=\"SA\" version=\"2.0\"/></MDG.Technology>"));

            Assert.False(installer.IsInstalled);
            installer.Install();
            Assert.True(installer.IsInstalled);
            // It was just installed from the same resource, so no upgrade is needed, and Upgrade
            // still leaves version 2.0 installed.
            Assert.False(installer.RequiresUpgrade);
            installer.Upgrade();
            Assert.Equal("2.0", installer.InstalledVersion);
            installer.Uninstall();
            Assert.False(installer.IsInstalled);
            // Uninstalling twice throws, and a document with no version is rejected by the
            // constructor.
            Assert.Throws<InstallerException>(() => installer.Uninstall());
            Assert.Throws<InstallerException>(() => new TechnologyInstaller(link, new StaticContentResource("<MDG.Technology><Documentation id=\"SA\"/></MDG.Technology>")));
        }

        [Fact]
        public void The_facility_adds_each_listener_to_the_publisher_once_its_dependencies_are_there()
        {
            var container = new WindsorContainer();
            // The facility is added before the registrations so it sees each component as it is
            // registered.
            container.AddFacility<EventPublisherFacility>();
            container.Register(Component.For<IEventPublisher>().ImplementedBy<EventPublisher.EventPublisher>(),
                               Component.For<TestListener>());
            container.Register(Component.For<ICredentialsCache>().ImplementedBy<CredentialsCache>());

            // Publishing after both registrations reaches the listener exactly once.
            container.Resolve<IEventPublisher>().PublishEvent("saved");

            // The resolved listener is the instance the facility added, because Windsor components
            // are singletons by default.
            Assert.Equal(new[] { "saved" }, container.Resolve<TestListener>().Received);
        }
    }
}
