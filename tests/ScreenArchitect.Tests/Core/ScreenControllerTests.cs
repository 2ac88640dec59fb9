/*
 * Drives the screen controller, designer documents and dock panels on the UI thread against a
 * project opened from Orm.Store.Postgres. RunAnswered is the shared harness: it saves a white
 * screen, opens it in a docked designer, and sets its back colour to teal so it needs saving. It
 * then starts a timer that answers modal dialogs while the controller action waits on them. Each
 * test reads back whether the document stayed open and which colour the repository holds: white
 * means nothing was saved, teal means the change was saved. The last two tests check the dock
 * panel wrapper and the tab close button on their own.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Tests.Designer;
using ScreenArchitect.Tests.Store;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using Component = Castle.MicroKernel.Registration.Component;
using IDockPanel = ScreenArchitect.IDockPanel;
using Timer = System.Windows.Forms.Timer;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace ScreenArchitect.Tests.Core
{
    public class ScreenControllerTests
    {
        /// <summary>
        /// Shows the form with a document dock panel filling it, as the main window has.
        /// </summary>
        internal static DockPanel ShowDockPanel(Form form)
        {
            var dockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
            // The flat theme is built from the theme the new panel already has, so the panel has
            // to be created before its theme is replaced.
            dockPanel.Theme = new FlatDockPanelTheme(dockPanel.Theme);
            form.Controls.Add(dockPanel);
            // The form is shown before any content is docked, so documents are shown inside a
            // visible window.
            form.Show();
            return dockPanel;
        }

        /// <summary>
        /// Opens a changed designer for a new screen in a dock panel, runs act with the screen controller while
        /// a timer gives answer to the first modal dialog of type TDialog, and returns whether the designer is
        /// still open and the screen's back colour in the repository.
        /// </summary>
        private static Tuple<bool, Color> RunAnswered<TDialog>(DialogResult answer, Action<IScreenController, Screen> act) where TDialog : Form
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var repository = project.Container.Resolve<ScreenRepository>();
                var screen = project.NewScreen(project.NewPackage(), "Answered");
                // White is the saved baseline. The designer later sets teal, so the repository
                // colour afterwards tells whether the change was saved.
                screen.BackColor = Color.White;
                repository.Save(screen);
                bool open = false;
                Form form = null;
                DesignerTests.Design(project, screen, (host, content) =>
                {
                    // Setting the colour through the property descriptor makes the surface report
                    // that it needs saving, which is what makes the controller prompt.
                    TypeDescriptor.GetProperties(host.DesignerHost.RootComponent)["BackColor"].SetValue(host.DesignerHost.RootComponent, Color.Teal);

                    // The act call waits inside a modal dialog's message loop. A WinForms Timer
                    // ticks on that same loop and thread, so it can answer the dialog while act is
                    // blocked.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            // Only modal forms of type TDialog are answered. ToList copies the
                            // open forms first, so the loop does not enumerate
                            // Application.OpenForms while the dialogs it closes change it.
                            foreach (Form dialog in Application.OpenForms.OfType<TDialog>().Where(f => f.Modal).ToList())
                                dialog.DialogResult = answer;
                        };
                        timer.Start();
                        // The controller is resolved inside act, after the show callback has
                        // registered the dock panel and project explorer it works with.
                        act(project.Container.Resolve<IScreenController>(), screen);
                    }
                    // A document the controller closed is disposed, so IsDisposed tells whether
                    // the answer kept it open.
                    open = !content.IsDisposed;
                }, content =>
                {
                    // The content is shown in a real dock panel, and the panel is registered as
                    // IDockPanel, so the controller resolved later works against this panel and
                    // document.
                    form = new Form();
                    var dockPanel = ShowDockPanel(form);
                    project.Container.Register(Component.For<IDockPanel>().Instance(new DockPanelWrapper(dockPanel)),
                                               Component.For<IProjectExplorer>().ImplementedBy<TestProjectExplorer>());
                    content.Show(dockPanel, DockState.Document);
                });
                // Closing the host form, on the UI thread, ends the dock panel. The screen is then
                // fetched again by id to read the stored colour.
                UiThread.Run(() => form.Close());
                return Tuple.Create(open, repository.Get(screen.Id).BackColor);
            }
        }

        [Theory]
        [InlineData(DialogResult.Yes, true)]
        [InlineData(DialogResult.No, true)]
        [InlineData(DialogResult.Cancel, false)]
        public void Save_all_saves_the_changed_screens_on_yes_only_and_fails_on_cancel(DialogResult answer, bool goesOn)
        {
            bool result = false;
            // SaveAllChanges returns whether the caller may go on: true for Yes and No, false for
            // Cancel, as the inline data gives.
            var after = RunAnswered<SaveAllDialog>(answer, (controller, screen) => result = controller.SaveAllChanges(false));

            Assert.Equal(goesOn, result);
            // Saving all closes nothing, so the document is open for every answer. Only Yes stores
            // teal.
            Assert.True(after.Item1);
            Assert.Equal((answer == DialogResult.Yes ? Color.Teal : Color.White).ToArgb(), after.Item2.ToArgb());
        }

        [Theory]
        [InlineData(DialogResult.Yes)]
        [InlineData(DialogResult.No)]
        [InlineData(DialogResult.Cancel)]
        public void Closing_a_changed_screen_asks_to_save_and_cancel_keeps_it_open(DialogResult answer)
        {
            // Form as TDialog answers any modal form, so the exact type of the close prompt does
            // not matter.
            var after = RunAnswered<Form>(answer, (controller, screen) => controller.Close(screen, false));

            // Cancel leaves the document open. Yes and No both close it, and only Yes saves the
            // teal colour.
            Assert.Equal(answer == DialogResult.Cancel, after.Item1);
            Assert.Equal((answer == DialogResult.Yes ? Color.Teal : Color.White).ToArgb(), after.Item2.ToArgb());
        }

        [Fact]
        public void Closing_all_with_cancel_answered_keeps_the_screens_open_and_with_no_closes_them_unsaved()
        {
            bool cancelled = false;
            // With Cancel, CloseAll reports that it was cancelled and the document stays open.
            Assert.True(RunAnswered<SaveAllDialog>(DialogResult.Cancel, (controller, screen) => cancelled = controller.CloseAll(CloseBehaviour.WithCancel)).Item1);
            Assert.True(cancelled);

            // A second, separate run: No closes every document without saving, so CloseAll is not
            // cancelled and the colour stays white.
            var after = RunAnswered<SaveAllDialog>(DialogResult.No, (controller, screen) => cancelled = controller.CloseAll(CloseBehaviour.WithCancel));
            Assert.False(cancelled);
            Assert.False(after.Item1);
            Assert.Equal(Color.White.ToArgb(), after.Item2.ToArgb());
        }

        [Fact]
        public void Stand_alone_exit_with_a_changed_screen_asks_to_save_and_cancel_keeps_the_program_running()
        {
            bool cancelled = false;
            // The main window is the process's one, so it stays open whatever the exit decides.
            FormClosingEventHandler keepOpen = (s, e) => { cancelled = e.Cancel; e.Cancel = true; };
            var after = RunAnswered<SaveAllDialog>(DialogResult.Cancel, (controller, screen) =>
            {
                // The exit action is watched through the main window's FormClosing event, so that
                // window needs a handle. Reading Handle creates one if there is none.
                Assert.NotEqual(IntPtr.Zero, MainForm.Instance.Handle);
                MainForm.Instance.FormClosing += keepOpen;
                try
                {
                    // The Cancel answer to the save prompt shows up as e.Cancel already set when
                    // FormClosing reaches keepOpen.
                    new ApplicationExitAction().Invoke(null);
                }
                finally
                {
                    // The handler is removed in finally, so later closes of the main window are
                    // not held open by it.
                    MainForm.Instance.FormClosing -= keepOpen;
                }
            });

            // cancelled holds the exit's own decision, recorded before keepOpen forces the cancel.
            Assert.True(cancelled);
            Assert.True(after.Item1);
        }

        [Fact]
        public void Edit_commands_reach_the_active_designer_select_all_selects_every_control_and_delete_removes_them()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var repository = project.Container.Resolve<ScreenRepository>();
                var screen = project.NewScreen(project.NewPackage(), "Edited");
                // The two buttons are placed apart. SelectAll has to select both, and Delete then
                // removes both.
                screen.Controls.Add(new ButtonControl { Name = "first", Size = new Size(75, 23) });
                screen.Controls.Add(new ButtonControl { Name = "second", Location = new Point(0, 40), Size = new Size(75, 23) });
                repository.Save(screen);
                Form form = null;
                DesignerTests.Design(project, screen, (host, content) =>
                {
                    // Commands go through ICommandPerformer, not the designer host, so the asserts
                    // show that they reach the designer shown in the dock panel.
                    var commands = project.Container.Resolve<ICommandPerformer>();
                    var selection = (ISelectionService)host.DesignerHost.GetService(typeof(ISelectionService));
                    commands.PerformCommand(StandardCommands.SelectAll);
                    // The surface holds Buttons for the two ButtonControl models, so two selected
                    // Buttons means every control was selected.
                    Assert.Equal(2, selection.GetSelectedComponents().OfType<Button>().Count());
                    commands.PerformCommand(StandardCommands.Delete);
                    // Saving before Design closes the content is what lets the deletion reach the
                    // repository.
                    content.Save();
                }, content =>
                {
                    form = new Form();
                    var dockPanel = ShowDockPanel(form);
                    project.Container.Register(Component.For<IDockPanel>().Instance(new DockPanelWrapper(dockPanel)));
                    content.Show(dockPanel, DockState.Document);
                });
                UiThread.Run(() => form.Close());
                // The screen has no controls when read again, which shows the deletion was saved.
                Assert.Empty(repository.Get(screen.Id).Controls);
            }
        }

        [Fact]
        public void New_screen_without_a_package_opens_unsaved_and_its_first_save_asks_for_the_package()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                UiThread.Run(() =>
                {
                    using (var form = new Form())
                    using (var timer = new Timer { Interval = 200 })
                    {
                        var dockPanel = ShowDockPanel(form);
                        project.Container.Register(Component.For<IDockPanel>().Instance(new DockPanelWrapper(dockPanel)),
                                                   Component.For<IProjectExplorer>().ImplementedBy<TestProjectExplorer>());
                        // These services are registered before NewScreen because the designer the
                        // controller builds uses them.
                        DesignerTests.Register(project);
                        // The controller builds the designer on the main window's thread, whose window exists in the program.
                        Assert.NotEqual(IntPtr.Zero, MainForm.Instance.Handle);

                        // The number of rows with this name is counted before and after NewScreen.
                        // Equal counts show the new screen is not written until it is saved.
                        const string screens = "SELECT COUNT(*) FROM t_object WHERE name = 'New Screen'";
                        long before = project.Scalar(screens);
                        project.Container.Resolve<IScreenController>().NewScreen();
                        // Single fails unless NewScreen put exactly one designer document in the
                        // panel.
                        var content = dockPanel.Contents.OfType<PrototypeDesignerContent>().Single();
                        Assert.Equal(before, project.Scalar(screens));

                        bool choosePackage = false;
                        // Each tick answers every open modal form: Yes to any prompt that is not
                        // the package chooser; Cancel to the chooser while choosePackage is false;
                        // otherwise select the package and click OK.
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            {
                                if (!(dialog is SelectPackageDialog))
                                    dialog.DialogResult = DialogResult.Yes;
                                else if (!choosePackage)
                                    dialog.DialogResult = DialogResult.Cancel;
                                else
                                {
                                    dialog.Controls.OfType<ProjectTreeView>().Single().Select(package);
                                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                                }
                            }
                        };
                        timer.Start();
                        // Closing with Yes to saving, then no package chosen, keeps the screen open.
                        var root = content.Controls.OfType<HostControl>().Single().DesignerHost.RootComponent;
                        TypeDescriptor.GetProperties(root)["BackColor"].SetValue(root, Color.Teal);
                        content.Close();
                        Assert.False(content.IsDisposed);
                        // From here on the chooser picks the package, so Save writes the screen
                        // under it, and Close(true) then ends the document.
                        choosePackage = true;
                        content.Save();
                        content.Close(true);
                    }
                });
                // Exactly one row named New Screen in that package shows the first save asked for
                // a package and used it.
                Assert.Equal(1, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'New Screen' AND package_id = ?", package.PackageId));
            }
        }

        [Fact]
        public void Active_document_is_the_document_shown_in_the_document_pane()
        {
            UiThread.Run(() =>
            {
                using (var form = new Form())
                {
                    var dockPanel = ShowDockPanel(form);
                    IDockPanel panel = new DockPanelWrapper(dockPanel);
                    var first = new DockContent();
                    var second = new DockContent();
                    panel.ShowContentAsDocument(first);
                    panel.ShowContentAsDocument(second);
                    // The document shown last is the active one. Activate then switches
                    // ActiveDocument back to the first.
                    Assert.Same(second, panel.ActiveDocument);
                    panel.Activate(first);
                    Assert.Same(first, panel.ActiveDocument);
                }
            });
        }

        [Fact]
        public void Close_button_on_the_active_document_tab_closes_that_document()
        {
            UiThread.Run(() =>
            {
                using (var form = new Form())
                {
                    var dockPanel = ShowDockPanel(form);
                    var first = new DockContent { Text = "First" };
                    var second = new DockContent { Text = "Second" };
                    first.Show(dockPanel, DockState.Document);
                    second.Show(dockPanel, DockState.Document);
                    // Single fails unless the active pane holds exactly one tab strip. Refresh
                    // lays out the tabs so their bounds can be read.
                    var strip = dockPanel.ActiveDocumentPane.Controls.OfType<DockPaneStripBase>().Single();
                    strip.Refresh();
                    // The close button ends the active (second) tab, to the left of its padding.
                    Rectangle tab = strip.RectangleToClient(strip.AccessibilityObject.GetChild(1).Bounds);
                    // The click is one font height in from the tab's right edge and halfway down.
                    // For a tab ending at x 200 with a 15-pixel font, it lands at x 185.
                    var click = new MouseEventArgs(MouseButtons.Left, 1, tab.Right - strip.Font.Height, tab.Height / 2, 0);
                    // OnMouseClick is not public, so it is called by reflection. This runs the
                    // strip's own click handling without moving the mouse.
                    strip.GetType().GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { click });

                    // Only the first document is left, so the click closed the active second one.
                    Assert.Same(first, dockPanel.Contents.Single());
                }
            });
        }
    }
}
