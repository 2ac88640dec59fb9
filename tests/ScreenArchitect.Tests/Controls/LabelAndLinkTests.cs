/*
 * Tests the simpler prototype controls — button, label, link label, image, note and transparent
 * link — along three paths. Design controls are converted to model controls, saved, reopened in
 * the designer host and compared property by property; a caption text is also saved twice at two
 * lengths. The link editor is driven by a timer that clicks through its screen-picking dialog. The
 * HTML generator writes pages for two screens, which are checked with regular expressions and by
 * reading back the written image file. All three tests use a project in Orm.Store.Postgres, and
 * those that show forms run inside UiThread.Run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design.Converter;
using JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Controls.Standard.ControlBuilder;
using ScreenArchitect.Controls.Standard.Design;
using ScreenArchitect.Controls.Standard.Design.Converter;
using ScreenArchitect.Controls.Standard.Generator.Html.Rendering;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Store.ControlBuilder;
using ScreenArchitect.Tests.Core;
using ScreenArchitect.Tests.Store;
using Xunit;
using Component = Castle.MicroKernel.Registration.Component;
using Timer = System.Windows.Forms.Timer;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace ScreenArchitect.Tests.Controls
{
    public class LabelAndLinkTests
    {
        /// <summary>
        /// Generate takes a progress callback; this one ignores every call.
        /// </summary>
        private class NoProgress : IProgressCallback
        {
            public void Begin(int minimum, int maximum) { }
            public void SetText(string text) { }
            public void Increment(int value) { }
            public void End() { }
        }

        [Fact]
        public void Designed_controls_and_a_buttons_link_to_another_screen_survive_save_and_reload()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screens = project.Container.Resolve<ScreenRepository>();
                var target = project.NewScreen(package, "Target");
                // The target is saved first, so the links made to it can be checked against its Id
                // after reloading.
                screens.Save(target);
                var picture = new Bitmap(8, 6);
                // A single red pixel at (1, 1) lets the reload check the image's content, not just
                // its size.
                picture.SetPixel(1, 1, Color.Red);
                var designed = new IComponent[]
                {
                    new PrototypeButton { Name = "go", Text = "Go", Link = new Link(target) },
                    new PrototypeLabel { Name = "caption", Text = "Name:", TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.Maroon },
                    new PrototypeLinkLabel { Name = "help", Text = "Help", Color = Color.Green, Link = new Link("http://example.org/help") },
                    new PrototypeImage { Name = "logo", Image = picture, Link = new Link(target) },
                    new PrototypeNote { Name = "note", Text = "Ask marketing", ExcludeFromPreview = true },
                    new PrototypeTransparentLink { Name = "hot", Size = new Size(50, 40), Link = new Link(target), ExcludeFromPreview = true },
                };
                var converter = project.Container.Resolve<ModelControlConverter>();
                var screen = project.NewScreen(package, "Start");
                foreach (var component in designed)
                {
                    // Each design component becomes a model control through the converter, with a
                    // fresh Context each time.
                    screen.Controls.Add(converter.ConvertToModel(new ModelControlConverter.Context(), component));
                }
                screens.Save(screen);

                // Opened in the designer, which builds the design controls with their designers.
                UiThread.Run(() =>
                {
                    // Registers the clipboard monitor and output services in the project's
                    // container before the host is built from that container.
                    project.Container.Register(Component.For<IClipboardMonitorService>().ImplementedBy<ClipboardMonitorService>(),
                                               Component.For<IOutputService>().ImplementedBy<OutputContent>());
                    // The host is built from the screen as reloaded from the store, and its root
                    // component is the PrototypeScreen; the host is disposed at the end.
                    using (var host = project.Container.Resolve<HostSurfaceManager>().GetHost(screens.Get(screen.Id)))
                    {
                        // Controls are keyed by Name so each lookup below finds the control saved
                        // under that name; ToDictionary would throw on a duplicate name.
                        var back = ((PrototypeScreen)host.DesignerHost.RootComponent).Controls.Cast<System.Windows.Forms.Control>().ToDictionary(c => c.Name);
                        var go = (PrototypeButton)back["go"];
                        // A link to a screen reads back as LinkType.Screen carrying the target's
                        // Id.
                        Assert.Equal(new object[] { "Go", LinkType.Screen, target.Id }, new object[] { go.Text, go.Link.Type, go.Link.ScreenId });
                        var caption = (PrototypeLabel)back["caption"];
                        Assert.Equal(new object[] { "Name:", ContentAlignment.MiddleRight, Color.Maroon.ToArgb() }, new object[] { caption.Text, caption.TextAlign, caption.ForeColor.ToArgb() });
                        var help = (PrototypeLinkLabel)back["help"];
                        Assert.Equal(new object[] { Color.Green.ToArgb(), "http://example.org/help" }, new object[] { help.Color.ToArgb(), help.Link.Url });
                        var logo = (PrototypeImage)back["logo"];
                        // The reloaded image keeps its 8 x 6 size and its red pixel at (1, 1).
                        Assert.Equal(new object[] { new Size(8, 6), Color.Red.ToArgb(), target.Id }, new object[] { logo.Image.Size, ((Bitmap)logo.Image).GetPixel(1, 1).ToArgb(), logo.Link.ScreenId });
                        var note = (PrototypeNote)back["note"];
                        Assert.Equal(new object[] { "Ask marketing", true }, new object[] { note.Text, note.ExcludeFromPreview });
                        var hot = (PrototypeTransparentLink)back["hot"];
                        Assert.Equal(new object[] { new Size(50, 40), target.Id, true }, new object[] { hot.Size, hot.Link.ScreenId, hot.ExcludeFromPreview });
                    }
                });

                // A long text, then one as long as the tagged value's short form, reads back as last saved.
                foreach (string text in new[] { new string('a', 200), new string('b', 126) })
                {
                    // Each pass reloads the last saved screen, changes the caption and saves
                    // again, so the 126-character text overwrites the 200-character one.
                    var saved = screens.Get(screen.Id);
                    saved.Controls.Single(c => c.Name == "caption").Text = text;
                    screens.Save(saved);
                }
                // Reads through IModelRepository, the same path used for loading in the grid
                // tests.
                var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id);
                Assert.Equal(new string('b', 126), loaded.Controls.Single(c => c.Name == "caption").Text);
            }
        }

        [Fact]
        public void Link_editor_links_to_the_screen_picked_in_the_screen_dialog()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screens = project.Container.Resolve<ScreenRepository>();
                var from = project.NewScreen(package, "From");
                var target = project.NewScreen(package, "Target");
                screens.Save(from);
                screens.Save(target);
                // Stays null unless the editor closes with OK, so the NotNull check below proves
                // the whole click sequence went through.
                Link picked = null;
                UiThread.Run(() =>
                {
                    using (var form = new LinkEditorForm(null, from))
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // Each click is posted, so the tick returns before the dialog it opens runs its loop.
                        Func<Form, string, Button> button = (f, text) =>
                            f.Controls.OfType<Button>().Single(b => b.Text == text);
                        bool asked = false;
                        int ticks = 0;
                        // The checks run in order. After 100 ticks, about 20 seconds at 200 ms,
                        // whichever dialog is open is closed so the test cannot hang. While the
                        // screen dialog is open, the target is selected and OK is posted once it
                        // is enabled. Otherwise "..." is posted once the editor shows. After that,
                        // the editor's OK is clicked once it is enabled.
                        timer.Tick += (s, e) =>
                        {
                            // SingleOrDefault yields null while the screen dialog is not open.
                            var dialog = Application.OpenForms.OfType<SelectScreenDialog>().SingleOrDefault();
                            if (++ticks > 100)
                                (dialog ?? (Form)form).Close();
                            else if (dialog != null)
                            {
                                dialog.Controls.OfType<ProjectTreeView>().Single().Select(target);
                                if (button(dialog, "OK").Enabled)
                                    dialog.BeginInvoke(new MethodInvoker(button(dialog, "OK").PerformClick));
                            }
                            else if (!asked && form.Visible)
                            {
                                // The flag is set before posting, so later ticks never click "..."
                                // a second time.
                                asked = true;
                                form.BeginInvoke(new MethodInvoker(button(form, "...").PerformClick));
                            }
                            else if (asked && button(form, "OK").Enabled)
                                button(form, "OK").PerformClick();
                        };
                        timer.Start();
                        // ShowDialog blocks while the timer ticks drive the editor and its screen
                        // dialog.
                        if (((Form)form).ShowDialog() == DialogResult.OK)
                            picked = form.Link;
                    }
                });
                Assert.NotNull(picked);
                // The picked link's ToString gives the target screen's name.
                Assert.Equal(new object[] { LinkType.Screen, target.Id, "Target" }, new object[] { picked.Type, picked.ScreenId, picked.ToString() });
            }
        }

        [Fact]
        public void Page_has_the_wrapped_aligned_label_links_to_the_target_page_the_image_file_and_the_note()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screens = project.Container.Resolve<ScreenRepository>();
                var target = project.NewScreen(package, "Target");
                screens.Save(target);
                var start = project.NewScreen(package, "Start");
                // Six words in a 60-pixel-wide label force line breaks, which the page shows as br
                // tags; TopRight gives text-align:right.
                start.Controls.Add(new LabelControl { Name = "caption", Text = "one two three four five six", TextAlign = ContentAlignment.TopRight, Location = new Point(10, 10), Size = new Size(60, 80) });
                start.Controls.Add(new LinkLabelControl { Name = "next", Text = "Next", Link = new Link(target), Location = new Point(10, 100), Size = new Size(80, 20) });
                // The 8 x 6 bitmap sits in a 16 x 12 control, and the image file written for the
                // page has the control's size.
                start.Controls.Add(new ImageControl { Name = "logo", Image = new Bitmap(8, 6), Location = new Point(100, 10), Size = new Size(16, 12) });
                start.Controls.Add(new NoteControl { Name = "note", Text = "Ask marketing", Location = new Point(200, 10), Size = new Size(32, 32) });
                start.Controls.Add(new TransparentLinkControl { Name = "hot", Link = new Link(target), Location = new Point(300, 10), Size = new Size(50, 40) });
                screens.Save(start);

                var generator = project.Container.Resolve<HtmlGenerator>();
                var settings = (HtmlGeneratorSettings)generator.GetDefaultSettings();
                // A new GUID gives each run its own output folder under the temp path.
                settings.OutputPath = Path.Combine(Path.GetTempPath(), "sa-generated-" + Guid.NewGuid().ToString("N"));
                // Both screens are targets, so a Target.htm page is generated for the links on
                // Start to point to.
                settings.Targets = new[] { new ScreenNode(start.Id, start.Name), new ScreenNode(target.Id, target.Name) };
                // Reads the file whose path Generate returns; the assertions expect it to be the
                // Start page.
                string page = File.ReadAllText(generator.Generate(settings, new NoProgress()));

                Assert.Matches("<span style=\"[^\"]*text-align:right[^\"]*\">one[ a-z]*<br/>[ a-z<>/]*six</span>", page);
                // The link label becomes an anchor pointing to Target.htm.
                Assert.Matches("<a [^>]*href=\"Target.htm\"[^>]*>Next</a>", page);
                // The transparent link becomes an empty div at its own location and size, with an
                // onclick that goes to Target.htm.
                Assert.Matches("<div id=\"c[0-9a-f]+\" onclick=\"window.location.href=&#39;Target.htm&#39;;\" style=\"position:absolute; left:300px; top:10px; width:50px; height:40px\"></div>", page);
                // The note becomes an img element whose alt and title both carry the note's text.
                Assert.Matches("<img[^>]*alt=\"Ask marketing\" title=\"Ask marketing\"", page);
                // Group 1 captures the src of the png image whose name contains "logo", a path
                // relative to the output folder.
                string logo = Regex.Match(page, "<img border=\"0\" src=\"([^\"]*logo[^\"]*\\.png)\"").Groups[1].Value;
                using (var written = Image.FromFile(Path.Combine(settings.OutputPath, logo)))
                {
                    Assert.Equal(new Size(16, 12), written.Size);
                }
            }
        }
    }
}
