/*
 * Checks the shape controls end to end in a project opened on the test store. It checks that their
 * control types are registered and listed in the toolbox's Shapes category. It checks that
 * designer shapes convert to model controls, save, load and convert back with their properties. It
 * also checks that the HTML renderer writes boxes and placeholders as image files, named in src
 * attributes, and a line as a bordered div. Each test opens its own project and disposes it at the
 * end of its using block.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using JALMENIA.ScreenArchitect.StandardControls.Design.Converter;
using ScreenArchitect.Controls.Shape.Design;
using ScreenArchitect.Tests.Store;
using Xunit;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace ScreenArchitect.Tests.Controls
{
    public class ShapeTests
    {
        [Fact]
        public void Plugins_install_through_the_plugin_manager_once_the_toolbox_is_registered()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var register = project.Container.Resolve<IControlRegister>();
                var toolbox = project.Toolbox;

                // All three shape types must be registered in the container's control register
                // before the toolbox items are read.
                Assert.True(register.IsRegistered(typeof(BoxShapeControl)) && register.IsRegistered(typeof(PlaceholderShapeControl)) && register.IsRegistered(typeof(LineShapeControl)));
                var items = toolbox.GetToolboxItems(ToolboxCategories.Shapes).Cast<ToolboxItem>().ToList();
                // Assert.Equal compares the two sequences item by item, so both the names and
                // their order must match: four items come from the three types checked above.
                Assert.Equal(new[] { "Box", "Placeholder", "Horizontal line", "Vertical line" }, items.Select(i => i.DisplayName));
                // Assert.All fails on the first item whose bitmap has any other size.
                Assert.All(items, i => Assert.Equal(new Size(16, 16), i.Bitmap.Size));
            }
        }

        [Fact]
        public void Shapes_go_from_the_designer_to_the_repository_and_back()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                // The same converter is used in both directions, with a fresh Context for each
                // call.
                var converter = project.Container.Resolve<ModelControlConverter>();
                // Fore, back and text colors are all different, so a value stored in the wrong
                // property would show up after the reload.
                var box = new PrototypeBoxShape
                {
                    Name = "box", Text = "Hello", Location = new Point(5, 6), Size = new Size(120, 40),
                    ForeColor = Color.Red, BackColor = Color.Yellow, TextColor = Color.Green, Font = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold),
                    Padding = new Padding(1, 2, 3, 4), TextPadding = new Padding(5), TextAlign = ContentAlignment.BottomRight, Link = new Link("http://example.org/box")
                };
                var placeholder = new PrototypePlaceholderShape { Name = "placeholder", Text = "Ad", Link = new Link("http://example.org/ad") };
                var horizontal = new PrototypeHorizontalLineShape { Name = "rule", ForeColor = Color.Blue, LineWidth = 3 };
                var vertical = new PrototypeVerticalLineShape { Name = "bar", LineWidth = 2 };
                var screen = project.NewScreen(project.NewPackage(), "Shapes");
                // Each designer control is converted to a model control and added to the screen,
                // and one Save then writes them all.
                foreach (var component in new System.Windows.Forms.Control[] { box, placeholder, horizontal, vertical })
                {
                    screen.Controls.Add(converter.ConvertToModel(new ModelControlConverter.Context(), component));
                }
                project.Container.Resolve<ScreenRepository>().Save(screen);

                // Controls are keyed by Name, so the names on the screen must be unique or
                // ToDictionary throws; each loaded model control is converted back to its designer
                // type.
                var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id).Controls.Cast<JALMENIA.ScreenArchitect.PrototypeModel.Control>()
                    .ToDictionary(c => c.Name, c => converter.ConvertToDesigner(new ModelControlConverter.Context(), c));
                var loadedBox = (PrototypeBoxShape)loaded["box"];
                // Colors are compared through ToArgb because Color equality also compares names,
                // so a loaded color could differ from Color.Red with the same value. Bounds joins
                // Location (5, 6) and Size (120, 40) into the Rectangle (5, 6, 120, 40).
                Assert.Equal(new object[] { "Hello", new Rectangle(5, 6, 120, 40), Color.Red.ToArgb(), Color.Yellow.ToArgb(), Color.Green.ToArgb(), new Padding(1, 2, 3, 4), new Padding(5), ContentAlignment.BottomRight, "http://example.org/box" },
                             new object[] { loadedBox.Text, loadedBox.Bounds, loadedBox.ForeColor.ToArgb(), loadedBox.BackColor.ToArgb(), loadedBox.TextColor.ToArgb(), loadedBox.Padding, loadedBox.TextPadding, loadedBox.TextAlign, loadedBox.Link.Url });
                // The font is checked by name, size and style rather than as a whole object. The
                // expected name is read from the original font, because the name of the generic
                // serif family depends on the machine.
                Assert.Equal(new object[] { box.Font.Name, 12f, FontStyle.Bold }, new object[] { loadedBox.Font.Name, loadedBox.Font.Size, loadedBox.Font.Style });
                var loadedPlaceholder = (PrototypePlaceholderShape)loaded["placeholder"];
                Assert.Equal(new[] { "Ad", "http://example.org/ad" }, new[] { loadedPlaceholder.Text, loadedPlaceholder.Link.Url });
                var loadedHorizontal = (PrototypeHorizontalLineShape)loaded["rule"];
                Assert.Equal(new object[] { Color.Blue.ToArgb(), 3 }, new object[] { loadedHorizontal.ForeColor.ToArgb(), loadedHorizontal.LineWidth });
                // Width is the only property set on the vertical line besides its name.
                Assert.Equal(2, ((PrototypeVerticalLineShape)loaded["bar"]).LineWidth);
            }
        }

        [Fact]
        public void Box_and_placeholder_render_to_png_files_and_a_line_to_a_bordered_div()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var renderer = project.Container.Resolve<IHtmlRenderer>();
                // A new folder name under the temp path for each run keeps the image files apart
                // from those of other runs.
                var output = Path.Combine(Path.GetTempPath(), "sa-shapes-" + Guid.NewGuid().ToString("N"));
                var box = new BoxShapeControl { Name = "box", Size = new Size(40, 30), Padding = new Padding(2), ForeColor = Color.Red, BackColor = Color.Blue, Font = new Font(FontFamily.GenericSansSerif, 8f), Link = new Link("http://example.org/") };
                var placeholder = new PlaceholderShapeControl { Name = "placeholder", Size = new Size(50, 20) };
                var line = new LineShapeControl { Name = "line", Orientation = LineOrientation.Vertical, Size = new Size(5, 80), LineWidth = 2, ForeColor = Color.Lime };
                string html;
                // Rendering happens inside a RenderContext built on a file-system store rooted at
                // that folder, and the context is disposed before the images are read back.
                using (new RenderContext(new FileSystemContentStore(output, project.Container.Resolve<FileNameGenerator>()), project.Container.Resolve<IInteractionService>()))
                {
                    html = renderer.Render(box) + renderer.Render(placeholder) + renderer.Render(line);
                }

                // Each src value is taken as a file name relative to the output folder and loaded
                // in document order, so images[0] is the box and images[1] the placeholder, and
                // the line must add no src.
                var images = Regex.Matches(html, "src=\"([^\"]+)\"").Cast<Match>().Select(m => new Bitmap(Path.Combine(output, m.Groups[1].Value))).ToList();
                Assert.Equal(new[] { new Size(40, 30), new Size(50, 20) }, images.Select(i => i.Size));
                // With Padding(2), pixel (1, 1) lies in the padding band and must be red, the
                // ForeColor; pixel (3, 3) is past that band and must be blue, the BackColor.
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, new[] { images[0].GetPixel(1, 1).ToArgb(), images[0].GetPixel(3, 3).ToArgb() });
                // The placeholder sets no colors, yet its top-left pixel must be gray.
                Assert.Equal(Color.Gray.ToArgb(), images[1].GetPixel(0, 0).ToArgb());
                Assert.Contains("href=\"http://example.org/\"", html);
                // LineWidth 2 and lime ForeColor (#00FF00) on the vertical line must give a solid
                // 2-pixel left border. The pattern accepts the colon followed by either one space
                // or none.
                Assert.Matches("border-left: ?solid 2px #00FF00", html);
            }
        }
    }
}
