/*
 * Tests the HTML prototype generator end to end on a project stored in Postgres. The first test
 * saves three screens, generates pages for two of them, and checks the returned start file, the
 * progress calls and the rendered markup. The second test runs GeneratorController on the tests'
 * UI thread. There, a timer accepts the options dialog and force-closes a progress window that
 * stays open too long. The test then reads the logger to find which start page the controller
 * tried to open. RecordingProgress turns each progress callback into a string, so a whole call
 * sequence can be compared with one assertion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeGenerator;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Tests.Core;
using ScreenArchitect.Tests.EnterpriseArchitect;
using ScreenArchitect.Tests.Store;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ScreenArchitect.Tests.Generator
{
    public class HtmlGeneratorTests
    {
        /// <summary>
        /// Keeps the progress callbacks in call order: Begin as "Begin min..max", Increment as
        /// "+value", SetText as the text itself and End as "End".
        /// </summary>
        private class RecordingProgress : IProgressCallback
        {
            public readonly List<string> Calls = new List<string>();
            public void Begin(int minimum, int maximum) => Calls.Add("Begin " + minimum + ".." + maximum);
            public void SetText(string text) => Calls.Add(text);
            public void Increment(int value) => Calls.Add("+" + value);
            public void End() => Calls.Add("End");
        }

        [Fact]
        public void Two_screens_give_pages_with_the_controls_in_place_and_screen_links_to_the_page_or_hash()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screens = project.Container.Resolve<ScreenRepository>();
                // "Other" is saved but left out of Targets, so a link to it has no generated page
                // to point at.
                var other = project.NewScreen(package, "Other");
                screens.Save(other);
                var target = project.NewScreen(package, "Target");
                screens.Save(target);
                var start = project.NewScreen(package, "Start page");
                start.Controls.Add(new ButtonControl { Name = "go", Text = "Go", Location = new Point(10, 20), Size = new Size(75, 23), Link = new Link(target) });
                start.Controls.Add(new ButtonControl { Name = "away", Text = "Away", Location = new Point(10, 60), Size = new Size(75, 23), Link = new Link(other) });
                screens.Save(start);

                var generator = project.Container.Resolve<HtmlGenerator>();
                var settings = (HtmlGeneratorSettings)generator.GetDefaultSettings();
                // A new temp folder for each run keeps files from earlier runs from satisfying the
                // assertions.
                settings.OutputPath = Path.Combine(Path.GetTempPath(), "sa-generated-" + Guid.NewGuid().ToString("N"));
                // The order of Targets sets the progress order: "Start page" comes first, then
                // "Target".
                settings.Targets = new[] { new ScreenNode(start.Id, start.Name), new ScreenNode(target.Id, target.Name) };
                var progress = new RecordingProgress();
                // The returned path is the first target's page; its name replaces the space in
                // "Start page" with an underscore, giving Start_page.htm.
                string startFile = generator.Generate(settings, progress);

                Assert.Equal(Path.Combine(settings.OutputPath, "Start_page.htm"), startFile);
                // Two targets give Begin 0..2, then each target's name followed by +1 in turn.
                Assert.Equal(new[] { "Begin 0..2", "Start page", "+1", "Target", "+1" }, progress.Calls);
                string page = File.ReadAllText(startFile);
                // The apostrophes inside the onclick attribute come out HTML-encoded as &#39;.
                Assert.Matches("<input type=\"submit\" value=\"Go\"[^>]*onclick=\"window.location.href=&#39;Target.htm&#39;;\"[^>]*style=\"position:absolute; left:10px; top:20px; width:75px; height:23px;", page);
                // "Away" links to a screen that was not generated, so its onclick goes to '#'
                // instead of a page.
                Assert.Matches("<input type=\"submit\" value=\"Away\"[^>]*onclick=\"window.location.href=&#39;#&#39;;\"[^>]*style=\"position:absolute; left:10px; top:60px; width:75px; height:23px;", page);
                // Each page's title is the screen name.
                Assert.Contains("<title>Target</title>", File.ReadAllText(Path.Combine(settings.OutputPath, "Target.htm")));
            }
        }

        [Fact]
        public void Generation_ends_the_progress_window_and_opens_the_start_page()
        {
            // DefaultOutputFolder is a shared user setting; the finally block puts the old value
            // back and saves it, so later tests see their own folder.
            var userSettings = OptionsDialogTests.UserSettings;
            var savedFolder = userSettings["DefaultOutputFolder"];
            var folder = Path.Combine(Path.GetTempPath(), "sa-generated-" + Guid.NewGuid().ToString("N"));
            userSettings["DefaultOutputFolder"] = folder;
            try
            {
                using (var project = new OpenProject(Orm.Store.Postgres))
                {
                    // Loads the nodes in the same order as the project explorer, so the screen
                    // node is found the way a user would select it.
                    var nodes = project.Container.Resolve<INodeRepository>();
                    // The tree as the project explorer loads it: on open, and the new package when shown.
                    nodes.GetNodes();
                    var package = project.NewPackage();
                    nodes.GetAllChildren();
                    var screen = project.NewScreen(package, "Start");
                    project.Container.Resolve<ScreenRepository>().Save(screen);
                    // The controller receives ScreenNode items taken from the node tree, matched
                    // on the saved screen's id.
                    var selected = new List<ScreenNode> { nodes.GetAllChildren().ForScreens().Single(n => n.ArtifactId == screen.Id) };
                    var shown = new List<string>();
                    // Modal dialogs need a running message loop, so the controller is driven on
                    // the tests' UI thread.
                    UiThread.Run(() =>
                    {
                        using (var owner = new Form())
                        using (var timer = new Timer { Interval = 100 })
                        {
                            int ticks = 0;
                            // The modal loops tick this timer every 100 ms. Each tick accepts
                            // GeneratorOptions through its default button. The ProgressWindow is
                            // only ended after 100 ticks, about 10 seconds, so a window that the
                            // controller does not close itself shows up in the check below.
                            timer.Tick += (s, e) =>
                            {
                                ticks++;
                                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                                {
                                    shown.Add(form.GetType().Name);
                                    if (form is GeneratorOptions)
                                        form.AcceptButton.PerformClick();
                                    else if (form is ProgressWindow && ticks > 100)
                                        ((ProgressWindow)form).End();
                                }
                            };
                            timer.Start();
                            var logger = new RecordingLogger();
                            var controller = new GeneratorController(owner, project.Container) { Logger = logger };
                            controller.Generate(project.Container.Resolve<HtmlGenerator>(), selected);
                            // A count of at most 100 ticks means the progress window closed
                            // without the timer's help.
                            Assert.True(ticks <= 100, "the progress window stayed open");
                            // No program here opens .htm files, so the start page shows in the logged failure to open it.
                            Assert.Contains(logger.Lines, l => l.Contains("file: " + Path.Combine(folder, "Start.htm") + " "));
                        }
                    });
                    // The shown forms are checked after the UI thread finishes, so the options
                    // dialog must have appeared at least once.
                    Assert.Contains("GeneratorOptions", shown);
                }
            }
            finally
            {
                userSettings["DefaultOutputFolder"] = savedFolder;
                userSettings.Save();
            }
        }
    }
}
