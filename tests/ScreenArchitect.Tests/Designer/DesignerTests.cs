/*
 * Opens saved screens in the prototype designer the way the screen controller does, and checks
 * editing, keyboard nudging and toolbox placement against the repository. Register puts the
 * designer's window services into the project's container, and Design calls it. On the UI thread,
 * Design loads the screen, gets a host for it, wraps the host in a designer document, shows it,
 * runs the test's action and then closes the document. Anything the action needs stored has to be
 * saved inside it, because the document is closed as soon as the action returns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using Component = Castle.MicroKernel.Registration.Component;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Tests.Core;
using ScreenArchitect.Tests.Store;
using Xunit;
using Control = System.Windows.Forms.Control;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace ScreenArchitect.Tests.Designer
{
    public class DesignerTests
    {
        /// <summary>
        /// The designer's windows that the main window registers, made on the UI thread.
        /// </summary>
        internal static void Register(OpenProject project)
        {
            // These services are windows, so they are built here, on the UI thread where Design
            // calls this, and not left to the container. The property grid is wrapped so it also
            // draws on the alternative property sources.
            project.Container.Register(Component.For<IClipboardMonitorService>().ImplementedBy<ClipboardMonitorService>(),
                                       Component.For<IOutputService>().ImplementedBy<OutputContent>(),
                                       Component.For<IPropertyGridService>().Instance(new AlternativeSourcesDecorator(
                                           new PropertyGridContent(), project.Container.Resolve<IAlternativePropertiesSourceService>())));
        }

        /// <summary>
        /// Opens the saved screen in a designer document as ScreenController does, shows it (by default on its own)
        /// and runs act on it, on the UI thread.
        /// </summary>
        internal static void Design(OpenProject project, Screen screen, Action<HostControl, PrototypeDesignerContent> act,
                                    Action<PrototypeDesignerContent> show = null)
        {
            var repository = project.Container.Resolve<ScreenRepository>();
            UiThread.Run(() =>
            {
                Register(project);
                // The screen is read back from the repository rather than taken from the caller,
                // so the designer starts from the stored state.
                var host = project.Container.Resolve<HostSurfaceManager>().GetHost(repository.Get(screen.Id));
                var content = new PrototypeDesignerContent(repository, project.Container.Resolve<IAlternativePropertiesSourceService>());
                content.SetHostControl(host);
                (show ?? (c => c.Show()))(content);
                act(host, content);
                // The document is closed once act returns, so changes act did not save are not
                // stored.
                content.Close(true);
            });
        }

        [Fact]
        public void Screen_opened_in_the_designer_is_changed_and_saved_back_to_the_repository()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var repository = project.Container.Resolve<ScreenRepository>();
                var screen = project.NewScreen(project.NewPackage(), "Designed");
                repository.Save(screen);

                Design(project, screen, (host, content) =>
                {
                    var root = (PrototypeScreen)host.DesignerHost.RootComponent;
                    Assert.Equal("Designed", root.Name);
                    // A freshly loaded screen does not need saving.
                    Assert.False(host.HostSurface.RequiresSave);

                    // Moving controls between containers is reported without old and new values.
                    var changes = (IComponentChangeService)host.DesignerHost.GetService(typeof(IComponentChangeService));
                    changes.OnComponentChanged(root, TypeDescriptor.GetProperties(root)["Controls"], null, null);
                    // The change notice alone, with null old and new values, must mark the surface
                    // as needing a save.
                    Assert.True(host.HostSurface.RequiresSave);

                    TypeDescriptor.GetProperties(root)["BackColor"].SetValue(root, Color.Teal);
                    Assert.True(host.HostSurface.RequiresSave);
                    // The document title gains a trailing asterisk while there are unsaved
                    // changes.
                    Assert.EndsWith("*", content.Text);
                    content.Save();
                    Assert.False(host.HostSurface.RequiresSave);
                });
                // Reading teal back from the repository shows that Save wrote the change through.
                Assert.Equal(Color.Teal.ToArgb(), repository.Get(screen.Id).BackColor.ToArgb());
            }
        }

        [Fact]
        public void Arrow_keys_move_the_selected_control_shift_by_ten_and_with_ctrl_resize_it()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var screen = project.NewScreen(project.NewPackage(), "Nudged");
                screen.Controls.Add(new ButtonControl { Location = new Point(20, 20), Size = new Size(75, 23) });
                project.Container.Resolve<ScreenRepository>().Save(screen);

                Design(project, screen, (host, content) =>
                {
                    var button = host.DesignerHost.Container.Components.OfType<Button>().Single();
                    ((ISelectionService)host.DesignerHost.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { button });
                    // The key as the design surface's view receives it.
                    var view = (Control)host.HostSurface.View;
                    // OnPreviewKeyDown is not public on Control, so reflection calls it on the
                    // view, the way a real key press would arrive.
                    var press = typeof(Control).GetMethod("OnPreviewKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    // Starting from (20, 20) at 75 by 23, Right moves to (21, 20), Shift+Down
                    // moves ten to (21, 30), and Ctrl+Left narrows the width from 75 to 74.
                    foreach (var keys in new[] { Keys.Right, Keys.Down | Keys.Shift, Keys.Left | Keys.Control })
                        press.Invoke(view, new object[] { new PreviewKeyDownEventArgs(keys) });

                    Assert.Equal(new Point(21, 30), button.Location);
                    Assert.Equal(new Size(74, 23), button.Size);
                    Assert.True(host.HostSurface.RequiresSave);
                });
            }
        }

        [Fact]
        public void Control_clicked_in_the_toolbox_is_placed_on_the_screen_and_saved()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var repository = project.Container.Resolve<ScreenRepository>();
                var screen = project.NewScreen(project.NewPackage(), "Placed");
                repository.Save(screen);

                Design(project, screen, (host, content) =>
                {
                    var items = project.Toolbox;
                    // The toolbox has to know the host before a click on it can create a control
                    // there.
                    items.DesignerHost = host.DesignerHost;

                    // Clicking the Label entry adds a control. The save below writes it, so the
                    // screen read again holds exactly one LabelControl.
                    items.Controls.OfType<Button>().Single(b => b.Text == "Label").PerformClick();
                    content.Save();
                });
                Assert.IsType<LabelControl>(repository.Get(screen.Id).Controls.Single());
            }
        }
    }
}
