/*
 * Tests the add-in's host entry points against a repository opened on a fresh store: which menus
 * it offers, when they are enabled, and how New Screen, Design Screen and a double-click reach the
 * screen controller after the licence gate. HostedAddin builds the add-in's container from a copy
 * of the integrated config that lacks the licensing controller, then registers a fresh-machine
 * licence controller driven by scripted dialog answers and creates the host.
 * RecordingScreenController turns each call it receives into a string, so a test can compare the
 * exact call sequence. Each test calls EA_Connect and then EA_FileOpen before checks that need an
 * open project, and ends with close and disconnect. The designer test runs in an application
 * domain of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using JALMENIA.Commons.Licensing;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Addin;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Tests.Licensing;
using Xunit;
using Package = JALMENIA.ScreenArchitect.PrototypeModel.Package;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace ScreenArchitect.Tests.Addin
{
    /// <summary>
    /// Records the calls the add-in makes on the screen controller.
    /// </summary>
    public class RecordingScreenController : IScreenController
    {
        /// <summary>
        /// Each entry is the method name followed by its arguments, joined by single spaces, for
        /// example "EditScreen &lt;id&gt; Reload". Tests compare the whole list in order.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public void NewScreen(Guid packageId) => Calls.Add("NewScreen " + packageId);
        public void EditScreen(Screen screen, LoadBehaviour loadBehaviour) => Calls.Add("EditScreen " + screen.Id + " " + loadBehaviour);
        public bool CloseAll(CloseBehaviour closeBehaviour)
        {
            Calls.Add("CloseAll " + closeBehaviour);
            return false;
        }

        /// <summary>
        /// These members throw instead of recording, so any call the add-in makes to them surfaces
        /// as an exception rather than passing silently.
        /// </summary>
        public void NewScreen() => throw new NotImplementedException();
        public void NewScreen(string name, Guid packageId) => throw new NotImplementedException();
        public void Close(Screen screenToClose, bool silently) => throw new NotImplementedException();
        public void Close(Guid[] screenGuids, bool silently) => throw new NotImplementedException();
        public bool SaveAllChanges(bool silenty) => throw new NotImplementedException();
        public void SaveChanges(Guid screenGuid) => throw new NotImplementedException();
    }

    /// <summary>
    /// The add-in's container from addin_container.config, with the licence controller of a fresh machine (whose
    /// user takes the trial) in place of the process-wide one, and the host class on top of it, as the host
    /// loads it. A test that launches the designer may register Screens before the designer adds its own.
    /// </summary>
    internal sealed class HostedAddin : IDisposable
    {
        /// <summary>
        /// Scripted answers, consumed in order, for the dialogs the licence controller shows. The
        /// designer test also checks the names of the dialogs this service records as shown.
        /// </summary>
        public readonly ScriptedUiService Ui = new ScriptedUiService(DialogResult.Cancel, DialogResult.OK);
        public readonly RecordingScreenController Screens = new RecordingScreenController();
        public readonly BootStrapper BootStrapper;
        public readonly ScreenArchitectPrototypeHost Host;
        public readonly EA.Repository Repository = new EA.Repository();
        /// <summary>
        /// The GUID in "N" format gives each host its own temporary config file, so concurrent
        /// hosts never share one. Dispose deletes the file.
        /// </summary>
        private readonly string _config = Path.Combine(Path.GetTempPath(), "sa-addin-" + Guid.NewGuid().ToString("N") + ".config");

        public HostedAddin()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The copy lacks the licensing controller registration, so the instance registered two
            // lines below is the only one the container holds.
            Machine.WriteConfigWithoutLicensingController(BootStrapper.DefaultIntegratedConfigFile, _config);
            BootStrapper = new BootStrapper(AddinEnvironment.Integrated, folder, _config, false);
            BootStrapper.Container.Register(Component.For<ILicensingController>().Instance(new Machine().Start(Ui)));
            Host = new ScreenArchitectPrototypeHost();
            // OpenFile reports failure by returning false, and the repository's last error becomes
            // the assertion message.
            Assert.True(Repository.OpenFile(Orm.Store.Postgres), Repository.GetLastError());
        }

        /// <summary>
        /// Asks the host for the state of an item under the "-&amp;Screen Architect" submenu at the
        /// given location. The checked state is read but ignored.
        /// </summary>
        public bool IsEnabled(string location, string item)
        {
            bool enabled = false, isChecked = false;
            Host.EA_GetMenuState(Repository, location, "-&Screen Architect", item, ref enabled, ref isChecked);
            return enabled;
        }

        /// <summary>
        /// Disposes the container before deleting the config it was built from. Resetting log4net
        /// lets the next host configure logging from scratch.
        /// </summary>
        public void Dispose()
        {
            BootStrapper.Dispose();
            File.Delete(_config);
            log4net.LogManager.ResetConfiguration();
        }
    }

    public class ScreenArchitectPrototypeAddinTests
    {
        /// <summary>
        /// The Launch item follows the project state: disabled before EA_FileOpen, enabled after
        /// it, and disabled again after EA_FileClose.
        /// </summary>
        [Fact]
        public void Menus_are_offered_and_enabled_by_the_open_project_and_the_tree_selection_and_a_project_closes_before_launch()
        {
            using (var addin = new HostedAddin())
            {
                var host = addin.Host;
                var repository = addin.Repository;
                host.EA_Connect(repository);
                Assert.Equal(new[] { "-&Screen Architect" }, (string[])host.EA_GetMenuItems(repository, "MainMenu", ""));
                Assert.Equal(new[] { "&About", "&Launch Screen Architect" }, (string[])host.EA_GetMenuItems(repository, "MainMenu", "-&Screen Architect"));
                Assert.Equal(new[] { "&New Screen", "&Design Screen" }, (string[])host.EA_GetMenuItems(repository, "TreeView", "-&Screen Architect"));
                Assert.False(addin.IsEnabled("MainMenu", "&Launch Screen Architect"));
                host.EA_FileOpen(repository);
                Assert.True(addin.IsEnabled("MainMenu", "&Launch Screen Architect"));

                // "B" format with upper case gives a braced, upper-case GUID string, which is then
                // used both as the row's ea_guid and for the lookup by GUID.
                string guid = Guid.NewGuid().ToString("B").ToUpper();
                var link = addin.BootStrapper.Container.Resolve<IEnterpriseArchitectLink>();
                // Writes a bare Class element with the Screen stereotype straight into t_object,
                // so the tree can select a screen element without going through the screen store.
                new NonQueryCommand(link, "INSERT INTO t_object (object_type, name, stereotype, ea_guid) VALUES (@type, @name, @stereotype, @guid)")
                    .WithParameter("@type", "Class").WithParameter("@name", "Login").WithParameter("@stereotype", StandardStereotypes.Screen)
                    .WithParameter("@guid", guid).Go();
                // Three selections are checked in turn: nothing, the first model, and the inserted
                // screen element.
                var selections = new object[] { null, repository.Models.GetAt(0), repository.GetElementByGuid(guid) };
                var states = selections.Select(s =>
                {
                    repository.SetTreeSelection(s);
                    return new[] { addin.IsEnabled("TreeView", "&New Screen"), addin.IsEnabled("TreeView", "&Design Screen") };
                }).ToList();
                // The row is deleted before the assertion, so a failing assertion never leaves it
                // in the store.
                new NonQueryCommand(link, "DELETE FROM t_object WHERE ea_guid = @guid")
                    .WithParameter("@guid", guid).Go();
                // Expected states: with no selection, neither item is enabled; on the model, only
                // New Screen is; on the screen element, only Design Screen is.
                Assert.Equal(new[] { new[] { false, false }, new[] { true, false }, new[] { false, true } }, states);

                host.EA_FileClose(repository);
                Assert.False(addin.IsEnabled("MainMenu", "&Launch Screen Architect"));
            }
        }

        [Fact]
        public void New_design_and_a_double_clicked_screen_pass_the_licence_gate_open_the_designer_and_reach_the_screen_controller()
        {
            // The add-in runs the designer's one MainForm on a thread of its own and closes it for good on disconnect,
            // while other tests keep theirs on their UI thread: this host gets an application domain of its own.
            AppDomain.CreateDomain("host", null, AppDomain.CurrentDomain.SetupInformation).DoCallBack(NewAndDesignScreen);
        }

        /// <summary>
        /// Static, so the cross-domain callback has no instance to carry into the new domain.
        /// </summary>
        private static void NewAndDesignScreen()
        {
            try
            {
                using (var addin = new HostedAddin())
                {
                    var host = addin.Host;
                    var repository = addin.Repository;
                    // Registered before EA_Connect so that the designer takes the recording
                    // controller rather than registering its own.
                    addin.BootStrapper.Container.Register(Component.For<IScreenController>().Instance(addin.Screens));
                    host.EA_Connect(repository);
                    host.EA_FileOpen(repository);
                    // Creates a uniquely named package under the first package and saves a screen
                    // into it, so the test has a real package and a real element to select.
                    var packages = addin.BootStrapper.Container.Resolve<PackageStore>();
                    var model = packages.FirstPackage;
                    var package = new Package { Name = "P" + Guid.NewGuid().ToString("N") };
                    model.Packages.Add(package);
                    packages.Save(model);
                    var screens = addin.BootStrapper.Container.Resolve<ScreenRepository>();
                    var screen = new Screen { Name = "Orders", Size = new Size(640, 480), Package = package };
                    screens.Save(screen);

                    // InternalKey holds the GUID that the host's repository uses for the package.
                    // The braced "B" format is what the GetPackageByGuid and GetElementByGuid
                    // lookups below are given.
                    var packageGuid = (Guid)package.InternalKey;
                    repository.SetTreeSelection(repository.GetPackageByGuid(packageGuid.ToString("B")));
                    // New Screen on the package should record "NewScreen <package guid>". Design
                    // Screen on the element should record "EditScreen <id> Reload" and show the
                    // designer's MainForm.
                    host.EA_MenuClick(repository, "TreeView", "-&Screen Architect", "&New Screen");
                    repository.SetTreeSelection(repository.GetElementByGuid(((Guid)screen.InternalKey).ToString("B")));
                    host.EA_MenuClick(repository, "TreeView", "-&Screen Architect", "&Design Screen");
                    Assert.True(MainForm.Instance.Visible);
                    // A double-click on the screen element asks whether to design it, on the designer's thread, whose
                    // modal loop ticks this timer.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        // ToList copies the open forms first, because setting DialogResult closes
                        // a dialog and changes Application.OpenForms while it is being enumerated.
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.OfType<JALMENIA.ScreenArchitect.Core.Dialogs.ScreenContextDialog>().ToList())
                                dialog.DialogResult = DialogResult.Yes;
                        };
                        // A Windows Forms timer ticks on the thread that starts it, so it is
                        // started through Invoke on the designer's thread. There the modal
                        // dialog's loop drives its ticks.
                        MainForm.Instance.Invoke(new Action(timer.Start));
                        Assert.True(host.EA_OnContextItemDoubleClicked(repository, ((Guid)screen.InternalKey).ToString("B"), EA.ObjectType.otElement));
                        // Stopped through Invoke on the same designer thread that started it.
                        MainForm.Instance.Invoke(new Action(timer.Stop));
                    }
                    // The screen and package are deleted while the project is still open, before
                    // EA_FileClose and EA_Disconnect.
                    screens.Delete(screen);
                    packages.Delete(package);
                    host.EA_FileClose(repository);
                    host.EA_Disconnect();
                    // After disconnect, the designer's form is closed on its own thread, so the
                    // test polls for up to 10000 ms for it to be disposed.
                    Assert.True(SpinWait.SpinUntil(() => MainForm.Instance.IsDisposed, 10000));

                    // Expected order: NewScreen from the menu, EditScreen from Design Screen,
                    // EditScreen again from the double-click, then CloseAll with WithoutCancel.
                    Assert.Equal(new[] { "NewScreen " + packageGuid, "EditScreen " + screen.Id + " Reload", "EditScreen " + screen.Id + " Reload", "CloseAll WithoutCancel" },
                                 addin.Screens.Calls);
                    // The licence dialogs appear once each across both designer launches: first
                    // the first-install dialog, then the trial dialog.
                    Assert.Equal(new[] { "FirstInstallDialog", "TrialDialog" }, addin.Ui.Shown);
                }
            }
            catch (Exception e)
            {
                // xunit's assertion exceptions cannot cross into the test's domain.
                throw new Exception(e.ToString());
            }
        }
    }
}
