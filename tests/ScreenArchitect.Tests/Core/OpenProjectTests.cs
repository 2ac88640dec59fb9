/*
 * Drives the designer's open-project action in a stand-alone container on one dedicated UI thread.
 * The tests cover opening a repository whose data source has no stored password, reopening a
 * project from the recent-files menu, reporting a failed open, and exiting the stand-alone main
 * window in a separate application domain. UiThread owns the STA thread and its message loop.
 * OpenFixture builds the container with the open action and test versions of the project explorer
 * and recent list. RunAnswering runs a body on that thread while a timer answers or closes the
 * modal dialogs the body shows. Tests wait on RecordingMruService.Added before checking the opened
 * project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Utility;
using Castle.MicroKernel.Registration;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ScreenArchitect.Tests.Core
{
    /// <summary>
    /// MainForm.Instance, the owner of the open dialogs, is one form per process whose handle is bound to the
    /// thread that creates it, so every test that shows these dialogs runs on this one thread. It runs a message
    /// loop, as the program's UI thread does, so calls invoked onto it from other threads are served between tests.
    /// </summary>
    internal static class UiThread
    {
        /// <summary>
        /// This hidden control's handle is created on the loop thread, so Invoke on it sends work
        /// to that thread.
        /// </summary>
        private static readonly Control Loop;

        static UiThread()
        {
            // The static constructor blocks until the control's handle exists, because Invoke
            // needs a handle that is bound to the loop thread.
            var ready = new ManualResetEventSlim();
            Control loop = null;
            var thread = new Thread(() =>
            {
                loop = new Control();
                // CreateControl forces the handle to be created now, so it belongs to this thread
                // rather than to whichever thread first uses the control.
                loop.CreateControl();
                ready.Set();
                // Application.Run without a form loops until the thread ends; IsBackground lets
                // the process exit while the loop is still running.
                Application.Run();
            }) { IsBackground = true };
            // Windows Forms dialogs need a single-threaded apartment, so the apartment state must
            // be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            Loop = loop;
        }

        /// <summary>
        /// Handles this thread's messages until done holds, for at most five seconds.
        /// </summary>
        public static void PumpUntil(System.Func<bool> done)
        {
            // 250 rounds of a 20 ms sleep make the five-second cap. done is checked before each
            // round, so it may end at once; it also ends silently when the cap is reached.
            for (int i = 0; i < 250 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            // Invoke blocks the caller until the action has finished on the loop thread.
            Loop.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // The exception is captured on the loop thread and rethrown to the caller
                    // below with its original stack trace.
                    error = ExceptionDispatchInfo.Capture(e);
                }
            }));
            error?.Throw();
        }
    }

    /// <summary>
    /// The project explorer's part in an open: the tree is filled once the project is open.
    /// </summary>
    public class TestProjectExplorer : IProjectExplorer
    {
        public TestProjectExplorer(IEnterpriseArchitectLink link)
        {
            // The explorer subscribes when it is constructed, so it must be resolved before a
            // project opens for PopulateComplete to follow ProjectOpened.
            link.ProjectOpened += (s, e) => PopulateComplete(this, EventArgs.Empty);
        }

        public event EventHandler SelectionChanged;
        public event EventHandler PopulateComplete;
        /// <summary>
        /// Members that throw NotImplementedException make any call to them fail the test.
        /// </summary>
        public object Selection => throw new NotImplementedException();
        public bool HasSelection => throw new NotImplementedException();
        public PackageNode SelectedPackage { get; private set; }

        /// <summary>
        /// Select stores both nodes and raises SelectionChanged, while SelectScreen does nothing.
        /// </summary>
        public void Select(PackageNode package, ScreenNode screen = null)
        {
            SelectedPackage = package;
            SelectedScreen = screen;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public ScreenNode SelectedScreen { get; private set; }
        public bool IsLoaded => throw new NotImplementedException();
        public IList<ScreenNode> GetScreensInSelection() => throw new NotImplementedException();
        public void Reload() => throw new NotImplementedException();
        public void SelectScreen(JALMENIA.ScreenArchitect.PrototypeModel.Screen screen) { }
        public void ReloadPackageById(Guid guid) => throw new NotImplementedException();
    }

    /// <summary>
    /// Records the projects that an open adds to the recent list.
    /// </summary>
    public class RecordingMruService : IMostRecentlyUsedItemsService
    {
        /// <summary>
        /// Files keeps every path passed to the one-argument AddFile, in call order. Added is a
        /// manual-reset event, so once set it stays set for every later wait.
        /// </summary>
        public readonly List<string> Files = new List<string>();
        public readonly ManualResetEvent Added = new ManualResetEvent(false);

        public void AddFile(string filename)
        {
            // The file is added before the event is set, so a waiter that Added releases finds it
            // in Files.
            Files.Add(filename);
            Added.Set();
        }

        public void AddFile(string filename, string entryname) => throw new NotImplementedException();
        public void RemoveFile(int number) => throw new NotImplementedException();
        public void RemoveFile(string filename) => throw new NotImplementedException();
        public void RemoveAll() => throw new NotImplementedException();
        public void RenameFile(string oldFilename, string newFilename) => throw new NotImplementedException();
        public void RenameFile(string oldFilename, string newFilename, string newEntryname) => throw new NotImplementedException();
    }

    /// <summary>
    /// The stand-alone container as the designer has it once its main window is loaded, with only the open
    /// action and what it needs.
    /// </summary>
    internal sealed class OpenFixture : IDisposable
    {
        public readonly RecordingMruService Mru = new RecordingMruService();
        public readonly BootStrapper BootStrapper;
        /// <summary>
        /// Each fixture gets its own config file under the temp path, which Dispose deletes.
        /// </summary>
        private readonly string _config = Path.Combine(Path.GetTempPath(), "sa-open-" + Guid.NewGuid().ToString("N") + ".config");

        public OpenFixture()
        {
            // A configuration with an empty components list is written before the bootstrapper
            // reads it.
            File.WriteAllText(_config, "<configuration><components /></configuration>");
            BootStrapper = new BootStrapper(AddinEnvironment.StandAlone, AppDomain.CurrentDomain.BaseDirectory, _config, false);
            // Registration runs on the UI thread because resolving MainForm.Instance here may
            // create the form, and its handle must be bound to that thread.
            UiThread.Run(() => BootStrapper.Container.Register(
                Component.For<ICredentialsCache>().ImplementedBy<CredentialsCache>(),
                Component.For<IWin32Window>().Instance(MainForm.Instance),
                Component.For<IProjectExplorer>().ImplementedBy<TestProjectExplorer>(),
                Component.For<IMostRecentlyUsedItemsService>().Instance(Mru),
                Component.For<ActionContainer>(),
                Component.For<FileOpenProjectAction>()));
        }

        public IEnterpriseArchitectLink Link => BootStrapper.Container.Resolve<IEnterpriseArchitectLink>();

        public void Dispose()
        {
            // The container is disposed first, then the config file is deleted, and then log4net's
            // configuration is reset for the next fixture.
            BootStrapper.Dispose();
            File.Delete(_config);
            log4net.LogManager.ResetConfiguration();
        }
    }

    public class OpenProjectTests
    {
        /// <summary>
        /// This is the per-user registry path of ODBC data sources; a DSN name is appended to it.
        /// </summary>
        private const string DsnKey = @"SOFTWARE\ODBC\ODBC.INI\";

        /// <summary>
        /// Runs body on the UI thread while a timer answers the dialogs it shows: the password dialog gets the
        /// password and OK; any other modal dialog but the progress dialog is closed and its title and labels
        /// returned, and so is the progress dialog after 20 seconds.
        /// </summary>
        private static List<string> RunAnswering(Action body, string password)
        {
            var unexpected = new List<string>();
            UiThread.Run(() =>
            {
                // A Windows Forms timer ticks on this thread's message loop. That loop keeps
                // running while the body sits inside a modal dialog, so the tick handler can reach
                // the dialogs the body has opened.
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        ticks++;
                        // ToList takes a snapshot, because closing a form changes
                        // Application.OpenForms during the loop.
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            // When no password is given, a password dialog falls through to the
                            // next branch and is recorded and closed like any other dialog.
                            if (form is PasswordDialog && password != null)
                            {
                                form.Controls.OfType<TextBox>().Single().Text = password;
                                form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                            }
                            else if (!(form is OpenProjectProgressDialog) || ticks > 100)
                            {
                                // 100 ticks at 200 ms are the 20 seconds after which a progress
                                // dialog that is still open is also recorded and closed.
                                unexpected.Add(form.Text + ": " + string.Join(" | ", form.Controls.OfType<Label>().Select(l => l.Text)));
                                form.Close();
                            }
                        }
                    };
                    timer.Start();
                    // The timer starts before the body runs, and the using block stops and
                    // disposes it once the body returns.
                    body();
                }
            });
            // Any exception from the body has already been rethrown by Run before this line is
            // reached.
            return unexpected;
        }

        private static ToolStripMenuItem FileMenu(out ToolStripMenuItem placeholder)
        {
            var fileMenu = new ToolStripMenuItem("&File");
            // The menu is placed in a new MenuStrip, which is not kept afterwards.
            new MenuStrip().Items.Add(fileMenu);
            // The placeholder is handed back so that tests can skip it when they read the entries
            // the recent-files service adds.
            placeholder = new ToolStripMenuItem("Recent Files");
            fileMenu.DropDownItems.Add(placeholder);
            return fileMenu;
        }

        [Fact]
        public void A_repository_whose_data_source_has_no_password_opens_with_the_password_asked_for()
        {
            // Reads the details of the existing test DSN, including its password.
            OdbcConnectionDetails pg = OdbcConnectionStore.GetDsnDetails("screenarchitect_pg");
            string dsn = "sa_test_" + Guid.NewGuid().ToString("N");
            // A new DSN with a unique name gets every detail of that DSN except the password.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DsnKey + dsn))
            {
                key.SetValue("DATABASE", pg.DatabaseName);
                key.SetValue("Driver", pg.Driver);
                key.SetValue("PORT", pg.Port);
                key.SetValue("SERVER", pg.Server);
                key.SetValue("UID", pg.UserName);
            }
            // The test store's source string is pointed at the new DSN.
            string source = Orm.Store.Postgres.Replace("screenarchitect_pg", dsn);
            try
            {
                using (var fixture = new OpenFixture())
                {
                    IAction open = IoC.Resolve<ActionContainer>()[typeof(FileOpenProjectAction)];

                    // The password dialog that the open shows is answered with the original DSN's
                    // password.
                    List<string> unexpected = RunAnswering(
                        () => open.Invoke(new Dictionary<string, object> { { FileOpenProjectAction.FileName, source } }), pg.Password);

                    // Any other dialog fails the test, and its title and labels are listed in the
                    // failure message.
                    Assert.True(unexpected.Count == 0, string.Join(Environment.NewLine, unexpected));

                    // The open may finish after the body returns, so the test waits up to 10
                    // seconds for the recent-list entry.
                    Assert.True(fixture.Mru.Added.WaitOne(10000));
                    // The recent list receives the source exactly as given, without the password.
                    Assert.Equal(new[] { source }, fixture.Mru.Files);
                    // The repository's connection string, by contrast, must carry the password
                    // injected into that same source.
                    Assert.Equal(OleDbHelper.InjectPassword(source, pg.Password), fixture.Link.Repository.ConnectionString);
                }
            }
            finally
            {
                // The DSN key is removed even when the test fails.
                Registry.CurrentUser.DeleteSubKeyTree(DsnKey + dsn);
            }
        }

        [Fact]
        public void A_recent_project_is_listed_kept_in_the_store_and_opened_when_clicked()
        {
            // The store file sits in its own new temp folder, which is deleted with all its
            // contents at the end.
            string storePath = Path.Combine(Path.GetTempPath(), "sa-mru-" + Guid.NewGuid().ToString("N"), "recent.txt");
            using (var fixture = new OpenFixture())
            {
                List<string> unexpected = RunAnswering(() =>
                {
                    ToolStripMenuItem placeholder;
                    ToolStripMenuItem fileMenu = FileMenu(out placeholder);
                    // The first service adds the store's source to the menu and the store file.
                    // The entry text is "&1 " followed by the path, where the ampersand makes 1
                    // the item's access key.
                    new MostRecentlyUsedItemsService(fileMenu, placeholder, new MruFileStore(storePath)).AddFile(Orm.Store.Postgres);
                    Assert.Equal(new[] { "&1 " + Orm.Store.Postgres },
                                 fileMenu.DropDownItems.Cast<ToolStripItem>().Where(i => i != placeholder).Select(i => i.Text));

                    // A second menu with a new service on the same store path must rebuild the
                    // entry from the file alone; clicking that entry starts the open.
                    ToolStripMenuItem reloaded = FileMenu(out placeholder);
                    new MostRecentlyUsedItemsService(reloaded, placeholder, new MruFileStore(storePath));
                    reloaded.DropDownItems.Cast<ToolStripItem>().Single(i => i != placeholder).PerformClick();
                }, null);

                Assert.True(unexpected.Count == 0, string.Join(Environment.NewLine, unexpected));
                Assert.True(fixture.Mru.Added.WaitOne(10000));
                // The open started by the click records the same path in the fixture's recorder,
                // and the link must then report an open project.
                Assert.Equal(new[] { Orm.Store.Postgres }, fixture.Mru.Files);
                Assert.True(fixture.Link.IsProjectOpen);
            }
            Directory.Delete(Path.GetDirectoryName(storePath), true);
        }

        [Fact]
        public void A_failed_open_shows_the_error_and_closes_the_progress_dialog()
        {
            using (new OpenFixture())
            {
                IAction open = IoC.Resolve<ActionContainer>()[typeof(FileOpenProjectAction)];

                List<string> answered = RunAnswering(() =>
                {
                    // The error is passed to the main window's thread, whose window exists in the program.
                    Assert.NotEqual(IntPtr.Zero, MainForm.Instance.Handle);
                    // An empty file name makes the open fail; the timer records and closes the
                    // error dialog that it shows.
                    open.Invoke(new Dictionary<string, object> { { FileOpenProjectAction.FileName, "" } });
                }, null);

                // Exactly one dialog must be recorded, and the text before its first colon is its
                // title, "Error". A progress dialog that stayed open for 20 seconds would have
                // been recorded as a second entry.
                Assert.Equal(new[] { "Error" }, answered.Select(a => a.Split(':')[0]));
            }
        }

        [Fact]
        public void Exit_closes_the_stand_alone_main_window_and_ends_its_message_loop()
        {
            // In a domain of its own, as the process-wide main window of the other tests must stay open.
            AppDomain.CreateDomain("stand-alone", null, AppDomain.CurrentDomain.SetupInformation).DoCallBack(Exit);
        }

        /// <summary>
        /// Runs in the separate domain. It builds a stand-alone bootstrapper from a config derived
        /// from the default one, registers a scripted licensing machine as the licensing controller
        /// and connects the link. It then runs MainForm's message loop until the exit action,
        /// invoked when the form is shown, closes the window.
        /// </summary>
        private static void Exit()
        {
            // A unique config file under the temp path, deleted in the finally block.
            string config = Path.Combine(Path.GetTempPath(), "sa-exit-" + Guid.NewGuid().ToString("N") + ".config");
            try
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                ScreenArchitect.Tests.Licensing.Machine.WriteConfigWithoutLicensingController(BootStrapper.DefaultStandAloneConfigFile, config);
                using (var bootStrapper = new BootStrapper(AddinEnvironment.StandAlone, folder, config, false))
                {
                    bootStrapper.Container.Register(Component.For<JALMENIA.Commons.Licensing.ILicensingController>()
                        .Instance(new ScreenArchitect.Tests.Licensing.Machine().Start(new ScreenArchitect.Tests.Licensing.ScriptedUiService())));
                    bootStrapper.Container.Resolve<IEnterpriseArchitectLink>().Connect();
                    MainForm form = MainForm.Instance;
                    // The exit action is invoked from Shown, so the window exists and is visible
                    // before the exit tries to close it.
                    form.Shown += (s, e) => bootStrapper.Container.Resolve<ActionContainer>()[typeof(ApplicationExitAction)].Invoke(null);
                    using (var stop = new Timer { Interval = 20000 })
                    {
                        // Ends the loop without closing the window if the exit does not.
                        stop.Tick += (s, e) => Application.ExitThread();
                        stop.Start();
                        // Run returns either when the form closes or when the timer calls
                        // ExitThread after 20 seconds. IsDisposed tells the two apart, because a
                        // closed main form is disposed and one left open is not.
                        Application.Run(form);
                    }
                    Assert.True(form.IsDisposed);
                }
            }
            catch (Exception e)
            {
                // xunit's assertion exceptions cannot cross into the test's domain.
                throw new Exception(e.ToString());
            }
            finally
            {
                // The config is deleted whether or not the run succeeded.
                File.Delete(config);
                // Closes this domain's log file, so the other tests can write to it.
                log4net.LogManager.ResetConfiguration();
            }
        }
    }
}
