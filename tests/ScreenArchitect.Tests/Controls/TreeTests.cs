/*
 * Tests the tree control in three ways. A saved tree must reload with its nodes, texts, expanded
 * state, URL and screen links, parent and model references and icon images. The editor dialog's
 * controller must apply node edits to the model it returns. The HTML renderer must write only the
 * expanded nodes as nested lists, with icons saved as files. NewModel builds the three-level tree
 * shared by the save and render tests; each test gets its own fresh instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using ScreenArchitect.Controls.Standard.Design.Tree;
using ScreenArchitect.Controls.Standard.Generator.Html.Rendering;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Controls.Standard.Models.Tree;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Store.ControlBuilder;
using ScreenArchitect.Tests.Core;
using ScreenArchitect.Tests.Store;
using Xunit;

namespace ScreenArchitect.Tests.Controls
{
    public class TreeTests
    {
        /// <summary>
        /// "Home" (expanded, icon "red" at ImageIndex 1, URL link) with the collapsed child "Page",
        /// which has the child "Hidden".
        /// </summary>
        private static TreeModel NewModel()
        {
            var model = new TreeModel();
            // The icon is filled entirely with red, so any pixel read back, such as (8, 8), shows
            // whether the image survived.
            var icon = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(icon))
            {
                g.Clear(Color.Red);
            }
            var entry = new ImageEntry { Name = "red" };
            entry.SetImage(icon);
            model.Icons.Images.Add(entry);
            var home = new Node(model) { Text = "Home", Expanded = true, ImageIndex = 1, Link = new Link("http://example.org/") };
            // Each child has its Parent set and is also added to its parent's Children list; the
            // two links are made separately.
            var page = new Node(model) { Text = "Page", Parent = home };
            page.Children.Add(new Node(model) { Text = "Hidden", Parent = page });
            home.Children.Add(page);
            // Only the root goes into model.Nodes; the deeper nodes are reached through Children.
            model.Nodes.Add(home);
            return model;
        }

        [Fact]
        public void Saved_tree_loads_with_its_nodes_texts_links_and_icons()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var package = project.NewPackage();
                var screens = project.Container.Resolve<ScreenRepository>();
                var target = project.NewScreen(package, "Target");
                // The target screen is saved first so that the Page node can link to it; the link
                // is read back as the screen's Id.
                screens.Save(target);
                var model = NewModel();
                // Nodes[0].Children[0] is Page, which gets a screen link here, while Home keeps
                // its URL link.
                model.Nodes[0].Children[0].Link = new Link(target);
                var screen = project.NewScreen(package, "Tree");
                screen.Controls.Add(new TreeControl { Name = "tree1", Model = model });
                screens.Save(screen);

                // Single requires the loaded screen to hold exactly one control, the tree.
                var loaded = ((TreeControl)project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls.Single()).Model;
                var home = loaded.Nodes.Single();
                Assert.Equal(new object[] { "Home", true, 1, "http://example.org/" }, new object[] { home.Text, home.Expanded, home.ImageIndex, home.Link.Url });
                var page = home.Children.Single();
                // The loaded Page must point back to the loaded Home as its parent and to the
                // loaded model as its TreeModel. This shows that load restores these references,
                // not only the node data.
                Assert.Equal(new object[] { "Page", target.Id, home, loaded }, new object[] { page.Text, page.Link.ScreenId, page.Parent, page.TreeModel });
                Assert.Equal("Hidden", page.Children.Single().Text);
                Assert.Equal("red", loaded.Icons.Images.Single().Name);
                // The pixels are compared as well as the name: pixel (8, 8) of the reloaded image
                // must still be red.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded.Icons.Images[0].GetImage()).GetPixel(8, 8).ToArgb());
            }
        }

        [Fact]
        public void Editor_changes_reach_the_model_it_returns()
        {
            // The controller edits this model in place, and the result is read from
            // controller.Model before the dialog is disposed.
            var model = new TreeModel();
            TreeModel result = null;
            // The dialog is a form, so it is built and driven on the shared UI thread; any
            // exception is rethrown to this test.
            UiThread.Run(() =>
            {
                using (var dialog = new TreeControlEditorDialog())
                {
                    var controller = new TreeNodesController(model, dialog, null);
                    dialog.Controller = controller;
                    // DialogShown is called first, as it would be when the dialog is shown, before
                    // any edit is made.
                    controller.DialogShown();
                    controller.AddRootNode();
                    controller.AddRootNode();
                    // After the two AddRootNode calls, first and second are the two new roots, in
                    // that order.
                    Node first = model.Nodes[0], second = model.Nodes[1];
                    controller.SetName(second, "second");
                    // Trace: first gets a child, which then moves under second; second moves up
                    // ahead of first; deleting first then leaves second as the only root, holding
                    // the moved child.
                    controller.AddChildNode(first);
                    controller.Move(first.Children[0], second);
                    controller.MoveUp(second);
                    controller.DeleteNode(first);
                    result = controller.Model;
                }
            });
            // Single proves that deleting first removed it and left exactly one root.
            var root = result.Nodes.Single();
            Assert.Equal("second", root.Text);
            Assert.Same(root, root.Children.Single().Parent);
            // The test never sets the text "child", so it is the text that AddChildNode gives a
            // new node.
            Assert.Equal("child", root.Children[0].Text);
        }

        [Fact]
        public void Renderer_writes_expanded_nodes_as_nested_lists_with_links_and_icon_files()
        {
            var folder = Path.Combine(Path.GetTempPath(), "sa-tree-" + Guid.NewGuid().ToString("N"));
            var names = new FileNameGenerator();
            // This test needs no project: the HTML renderer is built directly and only the tree
            // renderer is registered on it.
            var renderer = new HtmlRenderer();
            renderer.RegisterRenderer(new TreeControlRenderer());
            var tree = new TreeControl { Name = "tree1", Location = new Point(10, 20), Size = new Size(120, 90), Model = NewModel() };
            string html;
            // The content store and the interaction service share one FileNameGenerator.
            using (new RenderContext(new FileSystemContentStore(folder, names), new InteractionService(names)))
            {
                html = renderer.Render(tree);
            }

            // The whole output must match. It starts with a div whose id is c plus 32 hex digits,
            // placed absolutely at Location (10, 20) with Size 120 by 90. Home shows its icon file
            // and its link. Home is expanded, so Page is written; Page is collapsed, so it gets a
            // "+ " prefix and Hidden is left out.
            Assert.Matches("^<div id=\"c[0-9a-f]{32}\" style=\"position:absolute; left:10px; top:20px; width:120px; height:90px;[^\"]*\"><ul[^>]*><li[^>]*>"
                + "<img border=\"0\" src=\"tree1_icon0.png\"[^>]*/><a href=\"http://example.org/\">Home</a><ul[^>]*><li[^>]*>\\+ <span>Page</span></li></ul></li></ul></div>$", html);
            // The icon file written next to the page must hold the red bitmap.
            Assert.Equal(Color.Red.ToArgb(), new Bitmap(Path.Combine(folder, "tree1_icon0.png")).GetPixel(8, 8).ToArgb());
        }
    }
}
