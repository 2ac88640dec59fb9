using System;
using SourceGrid;
using SourceGrid.Cells;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Default view of the grid
    /// </summary>
    public class DefaultGridView : IGridView
    {
        private readonly SourceGrid.Grid _grid;

        /// <summary>
        /// Creates a new DefualtGridView for the given grid
        /// </summary>
        /// <param name="grid">Grid to display/edit</param>
        public DefaultGridView(SourceGrid.Grid grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// Number of columns in the grid
        /// </summary>
        public virtual int ColumnsCount
        {
            get { return _grid.ColumnsCount; }
            set { _grid.ColumnsCount = value; }
        }

        /// <summary>
        /// Number of rows in the grid
        /// </summary>
        public virtual int RowsCount
        {
            get { return _grid.RowsCount; }
            set { _grid.RowsCount = value; }
        }

        /// <summary>
        /// Retrieves the cell at the given row/col
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <param name="column">0 based col number</param>
        /// <returns>Cell at the given location</returns>
        public virtual LinkableCell GetCell(int row, int column)
        {
            // The cast throws if a cell at this spot is not a LinkableCell, so grids read through
            // this view must be filled with LinkableCell cells.
            return (LinkableCell) _grid[row, column];
        }

        /// <summary>
        /// Sets the given cell at the given row/col
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <param name="column">0 based col number</param>
        /// <param name="cell">New cell</param>
        public virtual void SetCell(int row, int column, LinkableCell cell)
        {
            _grid[row, column] = cell;
        }

        /// <summary>
        /// Gets row data at the given row number (0 based)
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <returns><see cref="SourceGrid.Grid.GridRow"/> at the given row</returns>
        public virtual SourceGrid.Grid.GridRow GetRow(int row)
        {
            return _grid.Rows[row];
        }

        /// <summary>
        /// Gets column data at the given column number (0 based)
        /// </summary>
        /// <param name="column">0 based column number</param>
        /// <returns>GridColumn object at the given column</returns>
        public virtual SourceGrid.Grid.GridColumn GetColumn(int column)
        {
            return _grid.Columns[column];
        }
    }

    /// <summary>
    /// View of an editable grid
    /// </summary>
    public class EditingGridView : DefaultGridView
    {
        /// <summary>
        /// Creates a new EditingGridView for the given grid
        /// </summary>
        /// <param name="grid">Grid to edit</param>
        public EditingGridView(SourceGrid.Grid grid) : base(grid)
        {
        }

        /// <summary>
        /// Number of columns (excluding the header row/column)
        /// </summary>
        public override int ColumnsCount
        {
            // The extra row and column hold the headers; for example a grid of 4 columns reports
            // 3, and setting 3 makes the grid 4 wide.
            get { return base.ColumnsCount - 1; }
            set { base.ColumnsCount = value + 1; }
        }

        /// <summary>
        /// Number of rows (excluding the header row/column)
        /// </summary>
        public override int RowsCount
        {
            get { return base.RowsCount - 1; }
            set { base.RowsCount = value + 1; }
        }

        /// <summary>
        /// Retrieves the cell at the given location (excluding the header row/column)
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <param name="column">0 based col number</param>
        /// <returns>Cell at the given location</returns>
        public override LinkableCell GetCell(int row, int column)
        {
            // Data cell (0,0) sits at grid cell (1,1), past the header row and column.
            return base.GetCell(row + 1, column + 1);
        }

        /// <summary>
        /// Gets column data at the given column number (excluding the header row/column)
        /// </summary>
        /// <param name="column">0 based column number</param>
        /// <returns>GridColumn object at the given column</returns>
        public override SourceGrid.Grid.GridColumn GetColumn(int column)
        {
            return base.GetColumn(column + 1);
        }

        /// <summary>
        /// Gets row data at the given row number (excluding the header row/column)
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <returns><see cref="SourceGrid.Grid.GridRow"/> at the given row</returns>
        public override SourceGrid.Grid.GridRow GetRow(int row)
        {
            return base.GetRow(row + 1);
        }

        /// <summary>
        /// Sets the given cell at the given location (excluding the header row/column)
        /// </summary>
        /// <param name="row">0 based row number</param>
        /// <param name="column">0 based col number</param>
        /// <param name="cell">New cell</param>
        public override void SetCell(int row, int column, LinkableCell cell)
        {
            base.SetCell(row + 1, column + 1, cell);
        }
    }

    /// <summary>
    /// Simple extension to a grid cell to allow for hyperlinks
    /// </summary>
    public class LinkableCell : Cell, ILinkable
    {
        /// <summary>
        /// Starts with an empty Link rather than null, so callers can read Link on a new cell
        /// without a null check.
        /// </summary>
        private Link _link = new Link();

        /// <summary>
        /// Creates a cell with the given value
        /// </summary>
        /// <param name="cellValue">Value of the cell</param>
        public LinkableCell(object cellValue) : base(cellValue)
        {
        }

        /// <summary>
        /// Creates a cell with the given value and type
        /// </summary>
        /// <param name="cellValue">Value of the cell</param>
        /// <param name="type">Type of object in the cell</param>
        public LinkableCell(object cellValue, Type type) : base(cellValue, type)
        {
        }
        #region Implementation of ILinkable

        /// <summary>
        /// Link this cell should go to when clicked
        /// </summary>
        public Link Link
        {
            get { return _link; }
            set { _link = value; }
        }

        #endregion
    }
}
