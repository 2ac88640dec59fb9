/*
 * Rebuilds an IGridView from a GridModel. It first sizes the grid. For each row it sets the height
 * and puts a newly built LinkableCell in every column. Column widths are set last.
 */
using SourceGrid.Cells.Views;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Imports the model to the grid
    /// </summary>
    public class GridImporter
    {
        /// <summary>
        /// Imports the model to the editable grid
        /// </summary>
        /// <param name="model">Model to import</param>
        /// <param name="gridView">Grid to populate</param>
        public void ImportToGrid(GridModel model, IGridView gridView)
        {
            // Both counts are set before the loop so that the GetRow and SetCell calls below
            // address rows and columns that already exist.
            gridView.ColumnsCount = model.ColumnsCount;
            gridView.RowsCount = model.RowsCount;
            for (int row = 0; row < model.RowsCount; row++)
            {
                gridView.GetRow(row).Height = model.Rows[row].Height;
                for (int col = 0; col < model.ColumnsCount; col++)
                {
                    GridCell modelCell = model[row, col];
                    // Each cell gets its own new view object, so changing one cell's view does not
                    // affect any other cell.
                    Cell viewCell = new Cell();
                    viewCell.Font = modelCell.Font;
                    viewCell.BackColor = modelCell.BackColor;
                    viewCell.ForeColor = modelCell.ForeColor;
                    viewCell.Border = modelCell.Border.ToRectangleBorder();
                    viewCell.TextAlignment = modelCell.TextAlignment;
                    viewCell.WordWrap = modelCell.WordWrap;
                    // Cells are created with string as their value type, matching the text that
                    // GridExporter writes into the model.
                    LinkableCell cell = new LinkableCell(modelCell.Value, typeof (string));
                    cell.View = viewCell;
                    cell.Link = modelCell.Link;
                    gridView.SetCell(row, col, cell);
                }
            }
            for (int col = 0; col < model.ColumnsCount; col++)
            {
                gridView.GetColumn(col).Width = model.Columns[col].Width;
            }
        }
    }
}
