/*
 * Describes a grid view whose sizes are set through column and row counts, and whose cells are
 * read or replaced by row and column.
 */
using static SourceGrid.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Border choices: a single side, All, None, or BorderOnly.
    /// </summary>
    public enum BorderOperation
    {
        Left,
        Right,
        Top,
        Bottom,
        All,
        None,
        BorderOnly
    }
    public interface IGridView
    {
        int ColumnsCount { get; set; }
        int RowsCount { get; set; }
        LinkableCell GetCell(int row, int column);
        void SetCell(int row, int column, LinkableCell cell);
        GridRow GetRow(int row);
        GridColumn GetColumn(int column);
    }
}
