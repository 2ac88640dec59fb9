/*
 * Drives project-explorer, preview, documentation, help and clipboard actions end to end against a
 * Postgres-backed project. Each test builds packages and screens, registers window services on a
 * UI-thread form, resolves an action from the project's ActionContainer and invokes it. Modal
 * dialogs the actions open are answered by a WinForms Timer ticking every 200 ms. The tick sets a
 * result, fills a text box or clicks OK, because Invoke does not return while the dialog is open.
 * Outcomes are checked afterwards through the image store, SQL counts on the repository tables, a
 * written report file, the explorer's tree or the repository's last custom command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Session;
using Castle.MicroKernel.Registration;
using JALMENIA.Commons;
using JALMENIA.Commons.Licensing;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Content;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Tests.Designer;
using ScreenArchitect.Tests.Licensing;
using ScreenArchitect.Tests.Store;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using Component = Castle.MicroKernel.Registration.Component;
using IDockPanel = ScreenArchitect.IDockPanel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;
using Timer = System.Windows.Forms.Timer;

namespace ScreenArchitect.Tests.Core
{
    public class ExplorerActionTests
    {
        /// <summary>
        /// Registers what the main window gives the actions: its window, a dock panel, the project explorer, a trial
        /// licence and the preview service on that window. Runs on the UI thread; the window stays open.
        /// </summary>
        private static Form RegisterWindowServices(OpenProject project, IProjectExplorer explorer)
        {
            // The form is returned, not disposed, so each caller disposes it with using or
            // explicitly. The window then stays alive for as long as the actions under test need a
            // parent.
            var form = new Form();
            // The returned dock panel sits among the form's controls, which the add-screen test
            // relies on when it looks the panel up to find the opened designer.
            var dockPanel = ScreenControllerTests.ShowDockPanel(form);
            // IsDefault makes these instances win over other components registered for the same
            // services. The preview service is built from the project's own image store, diagram
            // store and renderer, so what it renders lands where the tests later query.
            project.Container.Register(
                Component.For<IWin32Window>().Instance(form).IsDefault(),
                Component.For<IDockPanel>().Instance(new DockPanelWrapper(dockPanel)),
                Component.For<IProjectExplorer>().Instance(explorer),
                Component.For<ILicensingController>().Instance(new Machine().Start(new ScriptedUiService())).IsDefault(),
                Component.For<IPreviewGenerationService>().Instance(new PreviewGenerationService(form,
                    project.Container.Resolve<IImageStore>(), project.Container.Resolve<DiagramStore>(), new OutputContent(),
                    project.Container.Resolve<IScreenPreviewRenderer>())).IsDefault());
            return form;
        }

        /// <summary>
        /// Looks up the action registered under type T in the project's ActionContainer, so each
        /// test gets the same instance the container hands to the rest of the program.
        /// </summary>
        private static IAction Action<T>(OpenProject project)
        {
            return project.Container.Resolve<ActionContainer>()[typeof(T)];
        }

        /// <summary>
        /// Single throws when no node, or more than one node, matches. Each lookup therefore also
        /// asserts that the node is present exactly once among all children of the node repository.
        /// </summary>
        private static T Node<T>(OpenProject project, System.Func<T, bool> match) where T : AbstractNode
        {
            return project.Container.Resolve<INodeRepository>().GetAllChildren().OfType<T>().Single(match);
        }

        [Fact]
        public void Regenerate_diagrams_stores_the_picked_screen_with_its_controls_as_preview_on_its_diagram()
        {
            // Every test opens its own project and disposes it at the end of its using block, so
            // tests do not share data.
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var screen = project.NewScreen(project.NewPackage(), "Previewed");
                // The red panel covers x 100 to 300 and y 100 to 200. The pixel (200, 150) checked
                // later is its centre.
                screen.Controls.Add(new PanelControl { Location = new Point(100, 100), Size = new Size(200, 100), BackColor = Color.Red });
                project.Container.Resolve<ScreenRepository>().Save(screen);
                var node = Node<ScreenNode>(project, n => n.ArtifactId == screen.Id);

                // The timer needs a message loop to tick, so the action and its dialog run inside
                // UiThread.Run, and the checks follow once it returns.
                UiThread.Run(() =>
                {
                    using (RegisterWindowServices(project, new TestProjectExplorer(project.Link)))
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // The timer ticks while the dialog's modal loop pumps messages. Setting
                        // DialogResult on a modal form closes it and accepts the screens already
                        // passed in.
                        timer.Tick += (s, e) =>
                        {
                            // ToList copies the forms first, because closing a dialog changes
                            // Application.OpenForms during the loop.
                            foreach (var dialog in Application.OpenForms.OfType<SelectScreensDialog>().Where(f => f.Modal).ToList())
                                dialog.DialogResult = DialogResult.OK;
                        };
                        timer.Start();
                        // The SelectedScreens entry hands the chosen node in directly, so the
                        // dialog only has to be confirmed.
                        Action<RegenerateDiagramsAction>(project).Invoke(
                            new Dictionary<string, object> { { RegenerateDiagramsAction.SelectedScreens, new List<ScreenNode> { node } } });
                    }
                });

                // The image lookup and the SQL query both run inside a unit of work, which
                // supplies the session they use.
                using (UnitOfWork.Start())
                {
                    // The key joins "preview-" and the screen's id, so only the image stored for
                    // this screen is found.
                    var image = project.Container.Resolve<IImageStore>().FindImage("preview-" + screen.Id);
                    // At 640 by 480 the probed pixel (200, 150) lies inside the panel's bounds, so
                    // its colour shows whether the controls were drawn into the preview.
                    Assert.Equal(new Size(640, 480), image.Image.Size);
                    Color panel = ((Bitmap)image.Image).GetPixel(200, 150);
                    // The loose thresholds accept near-red shades. The failure message prints the
                    // actual colour.
                    Assert.True(panel.R > 200 && panel.G < 60 && panel.B < 60, panel.ToString());
                    // Counts objects on the diagram named after the screen whose style holds the
                    // image id followed by a semicolon. The semicolon keeps id 12 from matching a
                    // style holding 123. A count of exactly one means the preview was placed on
                    // that diagram once.
                    const string objects = "SELECT COUNT(*) FROM t_diagramobjects o JOIN t_diagram d ON d.diagram_id = o.diagram_id WHERE d.name = 'Previewed' AND o.objectstyle LIKE ?";
                    Assert.Equal(1, project.Scalar(objects, "%ImageID=" + image.ImageId + ";%"));
                }
            }
        }

        [Fact]
        public void Preview_shows_the_selected_screen_rendered_with_its_controls()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var screen = project.NewScreen(project.NewPackage(), "Shown");
                screen.Controls.Add(new PanelControl { Location = new Point(100, 100), Size = new Size(200, 100), BackColor = Color.Red });
                project.Container.Resolve<ScreenRepository>().Save(screen);
                var explorer = new TestProjectExplorer(project.Link);
                // Color.Empty has R of 0, so the final check fails if the dialog never appeared.
                Color shown = Color.Empty;

                UiThread.Run(() =>
                {
                    using (RegisterWindowServices(project, explorer))
                    using (var timer = new Timer { Interval = 200 })
                    {
                        IAction preview = Action<ProjectExplorerPreviewScreenAction>(project);
                        // The preview action works on the explorer's selection, so the screen node
                        // is selected before Invoke.
                        explorer.Select(null, Node<ScreenNode>(project, n => n.ArtifactId == screen.Id));
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.OfType<PreviewScreenDialog>().Where(f => f.Modal).ToList())
                            {
                                // The pixel is read from the dialog's only PictureBox before Close
                                // ends the modal loop and lets Invoke return.
                                shown = ((Bitmap)dialog.Controls.OfType<PictureBox>().Single().Image).GetPixel(200, 150);
                                dialog.Close();
                            }
                        };
                        timer.Start();
                        preview.Invoke(null);
                    }
                });

                // shown is written on the UI thread and read only after UiThread.Run has returned.
                Assert.True(shown.R > 200 && shown.G < 60 && shown.B < 60, shown.ToString());
            }
        }

        [Fact]
        public void Html_report_of_a_package_is_written_into_the_folder_chosen_last_time()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                project.Container.Resolve<ScreenRepository>().Save(project.NewScreen(package, "Reported"));
                var node = Node<PackageNode>(project, n => n.Id == package.PackageId);
                // A Guid in "N" format gives every run a fresh folder, so earlier reports cannot
                // satisfy the checks.
                string folder = Path.Combine(Path.GetTempPath(), "sa-report-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                var settings = OptionsDialogTests.UserSettings;
                // The previous value is kept so the finally block can put the user's setting back.
                object last = settings["LastHtmlDocumentationPath"];
                // The folder dialog opens on this path, so accepting it with OK writes the report
                // here.
                settings["LastHtmlDocumentationPath"] = folder;
                try
                {
                    UiThread.Run(() =>
                    {
                        using (var timer = new Timer { Interval = 200 })
                        {
                            // The folder dialog opens on the folder chosen last; OK takes it, then OK closes the message.
                            timer.Tick += (s, e) =>
                            {
                                // Every modal form with an OK button gets it clicked; forms
                                // without one are left open. One tick answers the folder dialog, a
                                // later tick the closing message.
                                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                                    dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
                            };
                            timer.Start();
                            // The PackageId entry holds the package node's Guid, not the numeric
                            // PackageId.
                            Action<GenerateHtmlDocumentationAction>(project).Invoke(new Dictionary<string, object> { { "PackageId", node.Guid } });
                        }
                    });

                    // ReadAllText throws when index.htm is missing, which fails the test.
                    string report = File.ReadAllText(Path.Combine(folder, "index.htm"));
                    Assert.Contains(package.Name, report);
                    Assert.Contains("<td>Reported</td>", report);
                }
                finally
                {
                    // The finally block runs even when an assertion fails, so the setting is
                    // always restored and saved, and the folder is deleted with its contents.
                    settings["LastHtmlDocumentationPath"] = last;
                    settings.Save();
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void Help_contents_index_and_search_run_with_the_configured_help_file()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                // Mono's help viewer shows nothing; the actions and their help service come from the container config.
                UiThread.Run(() =>
                {
                    // The test passes as long as none of the three invocations throws.
                    Action<HelpContentsAction>(project).Invoke(null);
                    Action<HelpIndexAction>(project).Invoke(null);
                    Action<HelpSearchAction>(project).Invoke(null);
                });
            }
        }

        [Fact]
        public void Refresh_shows_a_screen_renamed_elsewhere_in_the_project_explorer()
        {
            // The explorer fills its tree on a worker that invokes this thread, so the whole test runs here, from
            // opening the project to closing it, and pumps messages while it waits.
            UiThread.Run(() =>
            {
                using (var project = new OpenProject(Orm.Store.Postgres))
                {
                    var package = project.NewPackage();
                    var screen = project.NewScreen(package, "Before");
                    project.Container.Resolve<ScreenRepository>().Save(screen);
                    // The real ProjectExplorer is used here, so its ProjectTreeView holds the
                    // nodes that the checks inspect.
                    var explorer = new ProjectExplorer(project.Link, project.Container.Resolve<PackageStore>(),
                        project.Container.Resolve<ScreenRepository>(), project.Container.Resolve<INodeRepository>());
                    var tree = explorer.Controls.OfType<ProjectTreeView>().Single();
                    // shows waits until some top-level tree node has children, selects the package
                    // node, and reports whether a child of it carries the given text.
                    System.Func<string, bool> shows = name =>
                    {
                        // PumpUntil processes messages until the condition holds, letting the
                        // worker's invokes fill the tree.
                        UiThread.PumpUntil(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Nodes.Count > 0));
                        tree.Select(package);
                        return tree.SelectedNode != null && tree.SelectedNode.Nodes.Cast<TreeNode>().Any(n => n.Text == name);
                    };
                    using (RegisterWindowServices(project, explorer))
                    {
                        explorer.Show();
                        Assert.True(shows("Before"));
                        using (UnitOfWork.Start())
                        {
                            // The rename goes straight to t_object, outside ScreenRepository, so
                            // the tree is expected to show "After" only once the refresh action
                            // has run.
                            UnitOfWork.CurrentSession.CreateSQLQuery("UPDATE t_object SET name = 'After' WHERE name = 'Before' AND package_id = ?").SetParameter(0, package.PackageId).ExecuteUpdate();
                        }
                        // The refresh action is keyed by the package node's Guid, as the
                        // documentation actions are.
                        Action<ProjectExplorerRefreshPackageAction>(project).Invoke(new Dictionary<string, object> { { "PackageId", Node<PackageNode>(project, n => n.Id == package.PackageId).Guid } });
                        Assert.True(shows("After"));
                    }

                    // A disposed explorer's tree no longer follows the repository.
                    var shown = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "After");
                    explorer.Dispose();
                    // The in-memory screen still holds the name "Before"; saving it as "Later"
                    // goes through the repository, which a live explorer would follow.
                    screen.Name = "Later";
                    project.Container.Resolve<ScreenRepository>().Save(screen);
                    Assert.Equal("After", shown.Text);
                }
            });
        }

        [Fact]
        public void Add_screen_saves_the_named_screen_in_the_selected_package_and_opens_it_in_the_designer()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var explorer = new TestProjectExplorer(project.Link);
                UiThread.Run(() =>
                {
                    using (var form = RegisterWindowServices(project, explorer))
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // Registers the designer services that the add-screen action needs to open
                        // the new screen.
                        DesignerTests.Register(project);
                        // The controller builds the designer on the main window's thread, whose window exists in the program.
                        Assert.NotEqual(IntPtr.Zero, MainForm.Instance.Handle);
                        IAction add = Action<ProjectExplorerAddScreenAction>(project);
                        // This overload takes the package node alone, making the package the
                        // explorer's selection that the add action uses.
                        explorer.Select(Node<PackageNode>(project, n => n.Id == package.PackageId));
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.OfType<NewNodeNameDialog>().Where(f => f.Modal).ToList())
                            {
                                // The name goes into the dialog's single TextBox before OK, so the
                                // saved screen is named "Added".
                                dialog.Controls.OfType<TextBox>().Single().Text = "Added";
                                dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                            }
                        };
                        timer.Start();
                        add.Invoke(null);

                        // Contents lists what is docked in the panel placed on this form by
                        // RegisterWindowServices.
                        var documents = form.Controls.OfType<DockPanel>().Single().Contents;
                        // The designer may appear only after queued messages are processed, so
                        // messages are pumped until it shows up.
                        UiThread.PumpUntil(() => documents.OfType<PrototypeDesignerContent>().Any());
                        var content = documents.OfType<PrototypeDesignerContent>().Single();
                        // EndsWith accepts a title that carries text before the screen name.
                        Assert.EndsWith("Added", content.Text);
                        content.Close(true);
                    }
                });
                // The count runs after the UI work has finished and expects exactly one "Added"
                // object in the package.
                Assert.Equal(1, project.Scalar("SELECT COUNT(*) FROM t_object WHERE name = 'Added' AND package_id = ?", package.PackageId));
            }
        }

        [Fact]
        public void Screen_copied_in_the_designer_is_pasted_as_a_copy_into_its_package_and_under_its_name_into_another()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var other = project.NewPackage();
                var screen = project.NewScreen(package, "Original");
                // The control is named "go" so the SQL check can find it as a child object of each
                // pasted screen.
                screen.Controls.Add(new ButtonControl { Name = "go", Text = "Go", Location = new Point(10, 10), Size = new Size(75, 23) });
                var repository = project.Container.Resolve<ScreenRepository>();
                repository.Save(screen);
                var explorer = new TestProjectExplorer(project.Link);

                Form form = null;
                // The form is created in one UiThread.Run and disposed in a later one, after the
                // designer step in between.
                UiThread.Run(() => form = RegisterWindowServices(project, explorer));
                // GlobalInvoke returns true only when a handler for the command is found, so the
                // assert shows that the copy command ran in the designer.
                DesignerTests.Design(project, screen, (host, content) =>
                    Assert.True(((IMenuCommandService)host.DesignerHost.GetService(typeof(IMenuCommandService))).GlobalInvoke(DefaultMenuCommandService.CopyScreenCommand)));
                UiThread.Run(() =>
                {
                    // The action is there before the selection, as in the program, so it follows the selection.
                    IAction paste = Action<ProjectExplorerPasteScreenAction>(project);
                    // The first paste goes into the source package, where the name is taken, and
                    // the second into the other package. The expected names are "Copy of Original"
                    // and "Original".
                    foreach (var target in new[] { package, other })
                    {
                        explorer.Select(Node<PackageNode>(project, n => n.Id == target.PackageId));
                        paste.Invoke(null);
                    }
                    // This thread does not answer clipboard requests, so the clipboard is given up for the other tests.
                    Clipboard.Clear();
                    form.Dispose();
                });

                // The query demands the screen stereotype and a child named "go", so each match
                // proves the controls were copied along with the screen.
                const string screens = "SELECT COUNT(*) FROM t_object s WHERE s.name = ? AND s.package_id = ? AND s.stereotype = 'ScreenArchitect.Screen' AND EXISTS (SELECT 1 FROM t_object c WHERE c.parentid = s.object_id AND c.name = 'go')";
                Assert.Equal(1, project.Scalar(screens, "Copy of Original", package.PackageId));
                Assert.Equal(1, project.Scalar(screens, "Original", other.PackageId));
            }
        }

        [Fact]
        public void Host_dialogs_are_asked_for_with_the_selected_control_the_selected_package_and_the_report_package()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screen = project.NewScreen(package, "Asked");
                screen.Controls.Add(new ButtonControl { Text = "Go", Size = new Size(75, 23) });
                project.Container.Resolve<ScreenRepository>().Save(screen);
                var explorer = new TestProjectExplorer(project.Link);
                var node = Node<PackageNode>(project, n => n.Id == package.PackageId);
                var commands = new List<string>();
                // ask records LastCustomCommand, runs the invocation, then polls up to 100 times
                // at 20 ms (about 2 s) until the value changes. It keeps the text before ";hwnd="
                // plus the third ';'-separated field. If nothing changes, the old value is
                // recorded and the sequence check fails.
                Action<Action> ask = invoke =>
                {
                    string before = project.Link.Repository.LastCustomCommand;
                    invoke();
                    for (int i = 0; i < 100 && project.Link.Repository.LastCustomCommand == before; i++)
                        Thread.Sleep(20);
                    commands.Add(project.Link.Repository.LastCustomCommand.Split(new[] { ";hwnd=" }, StringSplitOptions.None)[0] + " "
                                 + project.Link.Repository.LastCustomCommand.Split(';')[2]);
                };

                Form form = null;
                UiThread.Run(() => form = RegisterWindowServices(project, explorer));
                DesignerTests.Design(project, screen, (host, content) =>
                {
                    // The designer holds a single Button, which is selected so that the
                    // view-properties command targets it.
                    var button = host.DesignerHost.Container.Components.OfType<System.Windows.Forms.Button>().Single();
                    ((ISelectionService)host.DesignerHost.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { button });
                    ask(() => ((IMenuCommandService)host.DesignerHost.GetService(typeof(IMenuCommandService))).GlobalInvoke(DefaultMenuCommandService.ViewPropertiesCommand));
                });
                UiThread.Run(() =>
                {
                    explorer.Select(node);
                    ask(() => Action<ProjectExplorerViewPackageProperties>(project).Invoke(null));
                    ask(() => Action<GenerateRtfDocumentationAction>(project).Invoke(new Dictionary<string, object> { { "PackageId", node.Guid } }));
                    form.Dispose();
                });

                // The control's InternalKey Guid, in "B" format with braces, finds its element in
                // the repository. That element's id is the one the command should name.
                int buttonId = project.Link.Repository.GetElementByGuid(((Guid)screen.Controls.Single().InternalKey).ToString("B")).ElementID;
                // The expected order follows the three ask calls: the element dialog for the
                // button, the package dialog, and the RTF dialog for the package.
                Assert.Equal(new[] { "CFormCommandHelper.ProcessCommand(Dlg=ELM id=" + buttonId, "CFormCommandHelper.ProcessCommand(Dlg=PKG id=" + package.PackageId,
                                     "CFormCommandHelper.ProcessCommand(Dlg=RTF pkg=" + package.PackageId }, commands);
            }
        }
    }
}
