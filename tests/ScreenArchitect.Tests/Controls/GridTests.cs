/*
 * Covers the grid control outside the editor. A GridModel is saved with a screen in each store
 * from Orm.Store.Both, loaded back, and the loaded screen is cloned. A GridControl is rendered to
 * HTML as an absolutely placed div holding a table. A list of GridCell objects is serialized to
 * XML and read back. Each test builds its model directly through the indexer and then checks the
 * loaded, rendered or deserialized form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Design.Grid;
using JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Store.ControlBuilder;
using ScreenArchitect.Tests.Store;
using Xunit;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace ScreenArchitect.Tests.Controls
{
    public class GridTests
    {
        [Theory]
        [MemberData(nameof(Orm.Store.Both), MemberType = typeof(Orm.Store))]
        public void Grid_model_is_saved_with_the_screen_and_loaded_back_and_a_grid_without_model_is_copied(string repository)
        {
            // Opens a project in that repository; it is disposed when the test ends.
            using (var project = new OpenProject(repository))
            {
                // Filling cells through the indexer gives 2 rows by 3 columns, each holding
                // "row/column".
                var model = new GridModel();
                for (int row = 0; row < 2; row++)
                    for (int column = 0; column < 3; column++)
                        model[row, column].Value = row + "/" + column;
                model.Columns[2].Width = 80;
                model.Rows[1].Height = 30;
                var font = new Font(FontFamily.GenericSerif, 9, FontStyle.Bold);
                GridCell cell = model[1, 2];
                cell.Font = font;
                cell.ForeColor = Color.Red;
                cell.BackColor = Color.LightYellow;
                // Top and right sides are set with different colours, so the read-back string
                // shows both which sides were kept and which colour goes with each.
                cell.Border = new Border { Top = true, TopColor = Color.Blue, Right = true, RightColor = Color.Green };
                var screen = project.NewScreen(project.NewPackage(), "Grid");
                screen.Controls.Add(new GridControl { Name = "grid1", Model = model });
                // This grid never gets a Model; the assertions expect it to load back second, at
                // Controls[1].
                screen.Controls.Add(new GridControl { Name = "new grid", SortOrder = 1 });
                // Saved through ScreenRepository but read back through IModelRepository<Screen>,
                // so both paths see the same stored data.
                project.Container.Resolve<ScreenRepository>().Save(screen);

                var loaded = project.Container.Resolve<IModelRepository<Screen>>().Get(screen.Id);
                GridModel loadedModel = ((GridControl)loaded.Controls[0]).Model;
                Assert.Equal(new[] { 3, 2, 80, 30 }, new[] { loadedModel.ColumnsCount, loadedModel.RowsCount, loadedModel.Columns[2].Width, loadedModel.Rows[1].Height });
                Assert.Equal(new[] { "0/0", "0/1", "0/2", "1/0", "1/1", "1/2" }, loadedModel.Rows.SelectMany(r => r.Cells).Select(c => c.Value));
                GridCell loadedCell = loadedModel[1, 2];
                // The font is compared by name, size and bold instead of by equality, because the
                // loaded font is a separate object.
                Assert.Equal(new object[] { font.Name, font.Size, true }, new object[] { loadedCell.Font.Name, loadedCell.Font.Size, loadedCell.Font.Bold });
                // Colours are compared as ARGB values, because Color equality also checks whether
                // a colour is named, and a colour rebuilt from stored values need not keep that.
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.LightYellow.ToArgb() }, new[] { loadedCell.ForeColor.ToArgb(), loadedCell.BackColor.ToArgb() });
                Assert.Equal("Top;NamedColor:Blue, Right;NamedColor:Green", new BorderConverter().ConvertToInvariantString(loadedCell.Border));
                // A grid saved without a model loads back with a null Model rather than an empty
                // one.
                Assert.Null(((GridControl)loaded.Controls[1]).Model);

                // Pasting a copy of the screen clones the grids, the new one without a model too.
                var copy = (Screen)loaded.Clone();
                // The clone carries the first grid's model content, and the model-less grid stays
                // null after cloning.
                Assert.Equal("1/2", ((GridControl)copy.Controls[0]).Model[1, 2].Value);
                Assert.Null(((GridControl)copy.Controls[1]).Model);
            }
        }

        [Fact]
        public void Grid_renders_as_a_table_with_column_widths_borders_colours_alignment_and_cell_links()
        {
            var model = new GridModel();
            model[0, 0].Value = "Name";
            model[0, 1].Value = "Go";
            // Only cell (0, 1) gets a link and formatting, so each of the two td elements below
            // shows which settings change the output.
            model[0, 1].Link = new Link("http://example.org/");
            model[0, 1].ForeColor = Color.Red;
            model[0, 1].BackColor = Color.Yellow;
            model[0, 1].TextAlignment = ContentAlignment.MiddleCenter;
            model[0, 1].WordWrap = true;
            model[0, 1].Border = new Border { Bottom = true, BottomColor = Color.Blue };
            model.Columns[0].Width = 100;
            model.Rows[0].Height = 20;
            var renderer = new HtmlRenderer();
            // The renderer can handle GridControl only after GridControlRenderer is registered
            // with it.
            renderer.RegisterRenderer(new GridControlRenderer());
            string html;
            // Rendering happens inside this RenderContext scope, which is disposed straight after.
            using (new RenderContext(null, new InteractionService(new FileNameGenerator())))
                html = renderer.Render(new GridControl { Location = new Point(10, 20), Size = new Size(200, 40), Model = model });

            Assert.StartsWith("<div id=\"c", html);
            // The first cell has WordWrap off, so it gets nowrap, and with no alignment set it
            // renders as middle-left.
            Assert.Contains("style=\"position:absolute; left:14px; top:20px; width:200px; height:40px\"><table style=\"border-collapse:collapse; table-layout:fixed\"><tr style=\"height:20px\"><td nowrap=\"True\" style=\"width:99px; vertical-align:middle; text-align:left\"><span style=\"font-family:", html);
            // In the second cell, WordWrap drops nowrap and MiddleCenter becomes middle and center
            // alignment. Yellow and red become the hex background and span colours, and the blue
            // bottom side becomes a one-pixel solid border. The link becomes an onclick on the
            // span, with its quotes HTML-encoded. The $ requires this to be the very end of the
            // output.
            Assert.Matches("<td style=\"border-bottom:1px solid #0000FF; vertical-align:middle; text-align:center; background-color:#FFFF00\"><span onclick=\"window.location.href=&#39;http://example.org/&#39;;\" style=\"[^\"]*color:#FF0000\">Go</span></td></tr></table></div>$", html);
        }

        [Fact]
        public void Grid_cells_read_back_from_xml_keep_borders_and_link_and_a_cell_stored_without_link_gets_an_empty_one()
        {
            // Serializes a List<GridCell> under a root element named "Cells".
            var strategy = new XmlSerializationStrategy(typeof(List<GridCell>), "Cells");
            var cells = new List<GridCell>
            {
                new GridCell(0) { Value = "linked", Link = new Link("http://example.org/"), Border = new Border { Left = true, LeftColor = Color.Red, Bottom = true, BottomColor = Color.Black } },
                new GridCell(1) { Value = "plain" }
            };
            string xml = strategy.Serialize(cells);
            // Removing every empty Link attribute makes the plain cell read back as a cell stored
            // with no Link attribute at all.
            var read = (List<GridCell>)strategy.Deserialize(xml.Replace("Link=\"\"", ""));

            Assert.Equal(new[] { "linked", "plain" }, read.Select(c => c.Value));
            Assert.Equal("http://example.org/", read[0].Link.Url);
            // Top and Right were never set and read back false, so only the two stored sides come
            // back.
            Assert.Equal(new object[] { true, Color.Red, true, Color.Black, false, false }, new object[] { read[0].Border.Left, read[0].Border.LeftColor, read[0].Border.Bottom, read[0].Border.BottomColor, read[0].Border.Top, read[0].Border.Right });
            // A cell with no stored link gets an empty Link object rather than null.
            Assert.True(read[1].Link.IsEmpty);
        }
    }
}
