/*
 * Checks the grid editor three ways. First, a model goes through the importer into an editing view
 * over a SourceGrid grid and back out through the exporter; its texts, formats, links, borders and
 * sizes must survive. Second, border operations on a GridEditorForm selection are compared with a
 * TBLR text picture of each cell's sides. Third, the Model property's type editor is driven
 * through EditorService, whose ShowDialog runs scripted steps on the form instead of showing it.
 * NewModel builds every fixture, with "row/column" texts, 50-pixel columns and 20-pixel rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Design.Grid;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;
using ScreenArchitect.Tests.Core;
using Xunit;
using Component = Castle.MicroKernel.Registration.Component;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace ScreenArchitect.Tests.Controls
{
    public class GridEditorTests
    {
        [Fact]
        public void Model_imported_into_the_editing_view_and_exported_back_keeps_texts_formats_links_and_sizes()
        {
            // Each cell holds "row/column", so model cell (1, 2) holds "1/2" and can be found
            // again after the round trip.
            GridModel model = NewModel(2, 3);
            var font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Italic);
            GridCell cell = model[1, 2];
            cell.Font = font;
            cell.ForeColor = Color.Red;
            cell.BackColor = Color.Yellow;
            cell.Link = new Link("http://example.org/");
            // Only the left and bottom sides are set, each with its own colour; top and right stay
            // off.
            cell.Border = new Border { Left = true, LeftColor = Color.Blue, Bottom = true, BottomColor = Color.Black };
            cell.TextAlignment = ContentAlignment.BottomRight;
            cell.WordWrap = true;
            model.Columns[2].Width = 90;
            model.Rows[1].Height = 35;

            var grid = new SourceGrid.Grid();
            var view = new EditingGridView(grid);
            // The import adds one header row and one header column, so the 2 x 3 model becomes 3
            // rows by 4 columns and model cell (1, 2) lands at grid cell (2, 3).
            new GridImporter().ImportToGrid(model, view);
            // The header row and column come first in the grid.
            Assert.Equal(new object[] { 3, 4, "1/2" }, new object[] { grid.RowsCount, grid.ColumnsCount, ((LinkableCell)grid[2, 3]).Value });
            // Exporting drops the header row and column again, so the exported indexes line up
            // with the original model's.
            GridModel exported = new GridExporter().ExportToModel(view);

            // ColumnsCount comes first here, so the expected 3, 2 means 3 columns and 2 rows.
            Assert.Equal(new[] { 3, 2, 90, 35 }, new[] { exported.ColumnsCount, exported.RowsCount, exported.Columns[2].Width, exported.Rows[1].Height });
            // Values are read row by row, which also checks that the export kept the cell order.
            Assert.Equal(new[] { "0/0", "0/1", "0/2", "1/0", "1/1", "1/2" }, exported.Rows.SelectMany(r => r.Cells).Select(c => c.Value));
            GridCell read = exported[1, 2];
            Assert.Equal(new object[] { font, Color.Red, Color.Yellow, "http://example.org/", ContentAlignment.BottomRight, true },
                         new object[] { read.Font, read.ForeColor, read.BackColor, read.Link.Url, read.TextAlignment, read.WordWrap });
            // The converter lists each shown side with its colour; the two sides that were not set
            // do not appear.
            Assert.Equal("Bottom;NamedColor:Black, Left;NamedColor:Blue", new BorderConverter().ConvertToInvariantString(read.Border));
            // Cell (0, 0) never had a border set, so its border converts to an empty string: no
            // sides at all.
            Assert.Equal("", new BorderConverter().ConvertToInvariantString(exported[0, 0].Border));
        }

        [Fact]
        public void Border_operations_set_the_outline_all_sides_or_no_sides_of_the_selected_cells()
        {
            UiThread.Run(() =>
            {
                // A 3 x 3 model; the selections below are in grid coordinates, one more than the
                // model's in each direction.
                using (var form = new GridEditorForm(NewModel(3, 3)))
                {
                    // Grid cell (2, 2) is model cell (1, 1), past the header row and column.
                    form.Grid.Selection = new SourceGrid.Range(2, 2, 3, 3);
                    // The selection covers model cells (1, 1) to (2, 2). BorderOnly draws only the
                    // block's outline: top-row cells get T, bottom-row cells B, left-column cells
                    // L and right-column cells R. So (1, 1) reads T-L-, (2, 2) reads -B-R, and
                    // cells outside the block stay ----.
                    form.ApplyBorder(BorderOperation.BorderOnly);
                    Assert.Equal(new[] { "---- ---- ----", "---- T-L- T--R", "---- -BL- -B-R" }, Sides(form.Model));

                    // This range is the block's left column, model cells (1, 1) and (2, 1); None
                    // clears every side there, while the right column keeps T--R and -B-R.
                    form.Grid.Selection = new SourceGrid.Range(2, 2, 3, 2);
                    form.ApplyBorder(BorderOperation.None);
                    // Grid row 1, columns 1 to 2, is model row 0, columns 0 and 1; All turns on
                    // all four sides of each, giving TBLR TBLR.
                    form.Grid.Selection = new SourceGrid.Range(1, 1, 1, 2);
                    form.ApplyBorder(BorderOperation.All);
                    Assert.Equal(new[] { "TBLR TBLR ----", "---- ---- T--R", "---- ---- -B-R" }, Sides(form.Model));
                }
            });
        }

        [Fact]
        public void Grid_editor_returns_the_edited_model_on_OK_which_the_prototype_grid_then_shows_and_the_old_model_on_cancel()
        {
            // Registers DefaultControlAdoptor as the IControlAdoptor the IoC container hands out
            // for the rest of this test.
            IoC.Initialize(new WindsorContainer().Register(Component.For<IControlAdoptor>().ImplementedBy<DefaultControlAdoptor>()));
            UiThread.Run(() =>
            {
                GridModel model = NewModel(2, 2);
                var grid = new PrototypeGrid { Model = model };
                // Fetches the Model property's UITypeEditor through TypeDescriptor, the same
                // lookup a property grid makes.
                PropertyDescriptor property = TypeDescriptor.GetProperties(grid)["Model"];
                var editor = (UITypeEditor) property.GetEditor(typeof(UITypeEditor));
                // The cancel steps still add a row to the form, yet EditValue must hand back the
                // very same model instance.
                var cancelled = new EditorService(grid, DialogResult.Cancel, form => form.AddRow());
                Assert.Same(model, editor.EditValue(cancelled, cancelled, model));

                var ok = new EditorService(grid, DialogResult.OK, form =>
                {
                    // Grid column 2 is model column 1, because the header column comes first;
                    // removing it leaves one column holding "0/0" and "1/0".
                    form.Grid.Selection = new SourceGrid.Range(1, 2, 2, 2);
                    form.RemoveColumns();
                    // A third row is added; the assertions below expect it to be 30 pixels high
                    // and to be the only row whose cell turns red.
                    form.AddRow();
                    form.SetRowHeight(30);
                    form.Format(view => view.ForeColor = Color.Red);
                    // The new cell's text is still being typed when OK is pressed.
                    form.Grid.BeginEdit();
                    form.Grid.Controls.OfType<TextBox>().Single().Text = "new";
                });
                // Setting the property with EditValue's result puts the edited model on the grid,
                // which then resizes to it.
                property.SetValue(grid, editor.EditValue(ok, ok, model));

                GridModel edited = grid.Model;
                // The third cell reads "new" even though the text box was still open, so the typed
                // text is committed before the model is returned.
                Assert.Equal(new[] { "0/0", "1/0", "new" }, edited.Rows.SelectMany(r => r.Cells).Select(c => c.Value));
                Assert.Equal(new[] { Color.Black, Color.Black, Color.Red }, edited.Rows.Select(r => r.Cells[0].ForeColor));
                // One 50-pixel column gives a width of 50; rows of 20 + 20 + 30 give a height of
                // 70.
                Assert.Equal(new Size(50, 70), grid.Size);
                // The inner SourceGrid.Grid has exactly the model's three rows, with no header row
                // added.
                Assert.Equal(3, grid.Controls.OfType<SourceGrid.Grid>().Single().RowsCount);
                // The model passed in still reads as 2 x 2, so the OK path returned a separate
                // edited model and left the original unchanged.
                Assert.Equal("2 x 2 Grid", model.ToString());
            });
        }

        private static GridModel NewModel(int rows, int columns)
        {
            var model = new GridModel();
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                    model[row, column].Value = row + "/" + column;
            // Widths and heights are set after the cells are filled, so every column and row the
            // indexer created gets them.
            model.Columns.ForEach(c => c.Width = 50);
            model.Rows.ForEach(r => r.Height = 20);
            return model;
        }

        /// <summary>
        /// Per row, each cell's shown border sides as TBLR, a dash for a side not shown.
        /// </summary>
        private static string[] Sides(GridModel model)
        {
            // A cell with only its top and left sides shown gives "T-L-"; the cells of a row are
            // joined by spaces, one string per row.
            return model.Rows.Select(r => string.Join(" ", r.Cells.Select(c =>
                (c.Border.Top ? "T" : "-") + (c.Border.Bottom ? "B" : "-") + (c.Border.Left ? "L" : "-") + (c.Border.Right ? "R" : "-")))).ToArray();
        }

        /// <summary>
        /// Stands for the property grid: ShowDialog runs the given steps on the editor's dialog
        /// instead of showing it, and answers with the given result.
        /// </summary>
        private class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly DialogResult _result;
            private readonly Action<GridEditorForm> _steps;

            public EditorService(object instance, DialogResult result, Action<GridEditorForm> steps)
            {
                Instance = instance;
                _result = result;
                _steps = steps;
            }

            /// <summary>
            /// The editor must pass a GridEditorForm here; the preset result is returned as if the
            /// user had closed the dialog that way.
            /// </summary>
            public DialogResult ShowDialog(Form dialog)
            {
                _steps((GridEditorForm) dialog);
                return _result;
            }

            /// <summary>
            /// A type editor that asks the provider for IWindowsFormsEditorService gets this
            /// object; every other service request gets null.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            /// <summary>
            /// The object whose property is being edited, here the PrototypeGrid.
            /// </summary>
            public object Instance { get; }
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public void OnComponentChanged() { }
            /// <summary>
            /// Returning true lets every change go ahead; the remaining members do nothing.
            /// </summary>
            public bool OnComponentChanging() => true;
            public void CloseDropDown() { }
            public void DropDownControl(System.Windows.Forms.Control control) { }
        }
    }
}
