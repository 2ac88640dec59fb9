/*
 * Copies an IGridView's cells, row heights and column widths into a new GridModel, the reverse of
 * GridImporter. ExportToModel walks every row, copies each cell's text, view formatting and link,
 * then that row's height; column widths are copied in a separate pass afterwards. Any header
 * offset is left to the IGridView, so with an EditingGridView, model cell 0,0 comes from the first
 * cell after the header row and column.
 */
using System;
using DevAge.Drawing;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Exports an existing grid to the model
    /// </summary>
    public class GridExporter
    {
        /// <summary>
        /// Exports the given grid to the model
        /// </summary>
        /// <param name="gridView">Grid to export</param>
        /// <returns>Newly created model</returns>
        public GridModel ExportToModel(IGridView gridView)
        {
            GridModel model = new GridModel();
            for (int row = 0; row < gridView.RowsCount; row++)
            {
                for (int col = 0; col < gridView.ColumnsCount; col++)
                {
                    GridCell modelCell = model[row, col];
                    LinkableCell gridCell = gridView.GetCell(row, col);

                    // The cell value is stored as text whatever its original type.
                    modelCell.Value = Convert.ToString(gridCell.Value);
                    modelCell.Font = gridCell.View.Font;
                    modelCell.BackColor = gridCell.View.BackColor;
                    modelCell.ForeColor = gridCell.View.ForeColor;
                    modelCell.Border = ConvertToBorder(gridCell.View.Border);
                    modelCell.TextAlignment = gridCell.View.TextAlignment;
                    modelCell.WordWrap = gridCell.View.WordWrap;
                    modelCell.Link = gridCell.Link;
                }
                model.Rows[row].Height = gridView.GetRow(row).Height;
            }
            for (int col = 0; col < gridView.ColumnsCount; col++)
            {
                model.Columns[col].Width = gridView.GetColumn(col).Width;
            }
            return model;
        }

        private Border ConvertToBorder(IBorder border)
        {
            // Only a RectangleBorder carries over. Any other border type, or a null border (since
            // is is false for null), gives a default Border.
            if (border is RectangleBorder)
                return new Border((RectangleBorder) border);
            return new Border();
        }
    }
}
