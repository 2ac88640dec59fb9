using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;
using SourceGrid.Cells.Views;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Dialog of the GridEditor: the model's cells in a grid seen through an EditingGridView, whose
    /// row 0 and column 0 hold the row and column numbers. The toolbar formats the selected cells;
    /// a double click or F2 edits a cell's text.
    /// </summary>
    public class GridEditorForm : Form
    {
        private readonly SourceGrid.Grid _grid = new SourceGrid.Grid();
        private readonly EditingGridView _view;
        private readonly NumericUpDown _rowHeight = new NumericUpDown { Maximum = 2000, Width = 60 };
        private readonly NumericUpDown _columnWidth = new NumericUpDown { Maximum = 2000, Width = 60 };

        /// <summary>
        /// Set while the size boxes take the selection's sizes, so that this does not resize the
        /// selection.
        /// </summary>
        private bool _showingSizes;

        /// <summary>
        /// Creates the dialog showing the given model; null starts an empty grid
        /// </summary>
        /// <param name="model">Model to edit, left unchanged</param>
        public GridEditorForm(GridModel model)
        {
            Text = "Grid";
            Size = new Size(900, 450);
            _view = new EditingGridView(_grid);
            _grid.FixedRows = 1;
            _grid.FixedColumns = 1;
            new GridImporter().ImportToGrid(model ?? new GridModel(), _view);
            _grid.Columns[0].Width = 30;
            UpdateHeaders();
            _grid.SelectionChanged += delegate { ShowSizes(); };
            _grid.Selection = new SourceGrid.Range(1, 1, 1, 1);

            var tools = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
            tools.Items.Add("Font...", null, delegate { ChooseFont(); });
            tools.Items.Add("Text colour...", null, delegate { ChooseColor(true); });
            tools.Items.Add("Back colour...", null, delegate { ChooseColor(false); });
            var alignments = new ToolStripDropDownButton("Alignment");
            foreach (ContentAlignment value in Enum.GetValues(typeof (ContentAlignment)))
            {
                ContentAlignment alignment = value;
                alignments.DropDownItems.Add(value.ToString(), null, delegate { Format(view => view.TextAlignment = alignment); });
            }
            tools.Items.Add(alignments);
            tools.Items.Add("Word wrap", null, delegate { ToggleWordWrap(); });
            tools.Items.Add("Link...", null, delegate { ChooseLink(); });
            var borders = new ToolStripDropDownButton("Borders");
            foreach (BorderOperation value in Enum.GetValues(typeof (BorderOperation)))
            {
                BorderOperation operation = value;
                borders.DropDownItems.Add(value == BorderOperation.BorderOnly ? "Outline" : value.ToString(), null, delegate { ApplyBorder(operation); });
            }
            tools.Items.Add(borders);
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add("Add row", null, delegate { AddRow(); });
            tools.Items.Add("Remove rows", null, delegate { RemoveRows(); });
            tools.Items.Add("Add column", null, delegate { AddColumn(); });
            tools.Items.Add("Remove columns", null, delegate { RemoveColumns(); });

            _rowHeight.ValueChanged += delegate
                                       {
                                           if (!_showingSizes)
                                               SetRowHeight((int) _rowHeight.Value);
                                       };
            _columnWidth.ValueChanged += delegate
                                         {
                                             if (!_showingSizes)
                                                 SetColumnWidth((int) _columnWidth.Value);
                                         };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            buttons.Controls.Add(new Label { Text = "Row height", AutoSize = true, Margin = new Padding(3, 8, 3, 0) });
            buttons.Controls.Add(_rowHeight);
            buttons.Controls.Add(new Label { Text = "Column width", AutoSize = true, Margin = new Padding(3, 8, 3, 0) });
            buttons.Controls.Add(_columnWidth);
            buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            var gridPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            gridPanel.Controls.Add(_grid);
            Controls.Add(gridPanel);
            Controls.Add(buttons);
            Controls.Add(tools);
        }

        /// <summary>
        /// The grid being edited; its row 0 and column 0 are the headers
        /// </summary>
        public SourceGrid.Grid Grid
        {
            get { return _grid; }
        }

        /// <summary>
        /// A new model built from the grid; a cell still being typed into keeps its text
        /// </summary>
        public GridModel Model
        {
            get
            {
                _grid.EndEdit();
                return new GridExporter().ExportToModel(_view);
            }
        }

        /// <summary>
        /// Changes the view of each selected cell
        /// </summary>
        /// <param name="change">Change to make</param>
        public void Format(Action<IView> change)
        {
            foreach (LinkableCell cell in SelectedCells())
                change(cell.View);
            _grid.Invalidate();
        }

        /// <summary>
        /// Sets borders of the selected cells: Left, Right, Top and Bottom add that side along the
        /// selection's edge, All and None set or clear every side of every cell, BorderOnly adds
        /// the selection's outline
        /// </summary>
        /// <param name="operation">Borders to set</param>
        public void ApplyBorder(BorderOperation operation)
        {
            SourceGrid.Range selection = _grid.Selection;
            bool outline = operation == BorderOperation.BorderOnly;
            for (int row = selection.StartRow; row <= selection.EndRow; row++)
            {
                for (int column = selection.StartColumn; column <= selection.EndColumn; column++)
                {
                    CellFormatter cell = new CellFormatter(_view.GetCell(row - 1, column - 1));
                    if (operation == BorderOperation.All || operation == BorderOperation.None)
                    {
                        bool show = operation == BorderOperation.All;
                        cell.HasBorderTop = cell.HasBorderBottom = cell.HasBorderLeft = cell.HasBorderRight = show;
                    }
                    if ((operation == BorderOperation.Top || outline) && row == selection.StartRow)
                        cell.HasBorderTop = true;
                    if ((operation == BorderOperation.Bottom || outline) && row == selection.EndRow)
                        cell.HasBorderBottom = true;
                    if ((operation == BorderOperation.Left || outline) && column == selection.StartColumn)
                        cell.HasBorderLeft = true;
                    if ((operation == BorderOperation.Right || outline) && column == selection.EndColumn)
                        cell.HasBorderRight = true;
                }
            }
            _grid.Invalidate();
        }

        /// <summary>
        /// Adds an empty row at the end and selects it
        /// </summary>
        public void AddRow()
        {
            _view.RowsCount++;
            FillNewCells();
            _grid.Selection = new SourceGrid.Range(_grid.RowsCount - 1, 1, _grid.RowsCount - 1, _grid.ColumnsCount - 1);
        }

        /// <summary>
        /// Adds an empty column at the end and selects it
        /// </summary>
        public void AddColumn()
        {
            _view.ColumnsCount++;
            FillNewCells();
            _grid.Selection = new SourceGrid.Range(1, _grid.ColumnsCount - 1, _grid.RowsCount - 1, _grid.ColumnsCount - 1);
        }

        /// <summary>
        /// Removes the selected rows; the rows below move up
        /// </summary>
        public void RemoveRows()
        {
            SourceGrid.Range selection = _grid.Selection;
            int count = selection.EndRow - selection.StartRow + 1;
            for (int row = selection.StartRow - 1 + count; row < _view.RowsCount; row++)
            {
                _view.GetRow(row - count).Height = _view.GetRow(row).Height;
                for (int column = 0; column < _view.ColumnsCount; column++)
                    _view.SetCell(row - count, column, _view.GetCell(row, column));
            }
            _view.RowsCount -= count;
            UpdateHeaders();
        }

        /// <summary>
        /// Removes the selected columns; the columns to the right move left
        /// </summary>
        public void RemoveColumns()
        {
            SourceGrid.Range selection = _grid.Selection;
            int count = selection.EndColumn - selection.StartColumn + 1;
            for (int column = selection.StartColumn - 1 + count; column < _view.ColumnsCount; column++)
            {
                _view.GetColumn(column - count).Width = _view.GetColumn(column).Width;
                for (int row = 0; row < _view.RowsCount; row++)
                    _view.SetCell(row, column - count, _view.GetCell(row, column));
            }
            _view.ColumnsCount -= count;
            UpdateHeaders();
        }

        /// <summary>
        /// Sets the height of the selected rows
        /// </summary>
        public void SetRowHeight(int height)
        {
            SourceGrid.Range selection = _grid.Selection;
            for (int row = selection.StartRow; row <= selection.EndRow; row++)
                _view.GetRow(row - 1).Height = height;
            UpdateHeaders();
        }

        /// <summary>
        /// Sets the width of the selected columns
        /// </summary>
        public void SetColumnWidth(int width)
        {
            SourceGrid.Range selection = _grid.Selection;
            for (int column = selection.StartColumn; column <= selection.EndColumn; column++)
                _view.GetColumn(column - 1).Width = width;
            UpdateHeaders();
        }

        private IEnumerable<LinkableCell> SelectedCells()
        {
            SourceGrid.Range selection = _grid.Selection;
            for (int row = selection.StartRow; row <= selection.EndRow; row++)
                for (int column = selection.StartColumn; column <= selection.EndColumn; column++)
                    yield return _view.GetCell(row - 1, column - 1);
        }

        private void ChooseFont()
        {
            LinkableCell first = SelectedCells().FirstOrDefault();
            if (first == null)
                return;
            using (var dialog = new FontDialog { Font = first.View.Font ?? _grid.Font })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Format(view => view.Font = dialog.Font);
            }
        }

        private void ChooseColor(bool foreground)
        {
            LinkableCell first = SelectedCells().FirstOrDefault();
            if (first == null)
                return;
            using (var dialog = new ColorDialog { Color = foreground ? first.View.ForeColor : first.View.BackColor })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (foreground)
                    Format(view => view.ForeColor = dialog.Color);
                else
                    Format(view => view.BackColor = dialog.Color);
            }
        }

        private void ToggleWordWrap()
        {
            LinkableCell first = SelectedCells().FirstOrDefault();
            if (first == null)
                return;
            bool wrap = !first.View.WordWrap;
            Format(view => view.WordWrap = wrap);
        }

        private void ChooseLink()
        {
            LinkableCell first = SelectedCells().FirstOrDefault();
            if (first == null)
                return;
            // The form changes the link it is given, so it gets a copy and Cancel leaves the cell's
            // link as it was.
            using (var dialog = new LinkEditorForm(first.Link == null ? null : (Link) first.Link.Clone(), null))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (LinkableCell cell in SelectedCells())
                        cell.Link = dialog.Link;
                }
            }
        }

        /// <summary>
        /// Cells of rows or columns just added get an empty text
        /// </summary>
        private void FillNewCells()
        {
            for (int row = 0; row < _view.RowsCount; row++)
                for (int column = 0; column < _view.ColumnsCount; column++)
                    if (_view.GetCell(row, column) == null)
                        _view.SetCell(row, column, new LinkableCell("", typeof (string)));
            UpdateHeaders();
        }

        /// <summary>
        /// Numbers the rows and columns in the header cells and sizes the grid to its cells, so
        /// that the panel around it scrolls.
        /// </summary>
        private void UpdateHeaders()
        {
            for (int column = 0; column < _grid.ColumnsCount; column++)
                _grid[0, column] = Header(column == 0 ? "" : column.ToString());
            for (int row = 1; row < _grid.RowsCount; row++)
                _grid[row, 0] = Header(row.ToString());
            _grid.Size = _grid.GetPreferredSize(Size.Empty);
        }

        private static SourceGrid.Cells.Cell Header(string text)
        {
            var header = new SourceGrid.Cells.Cell(text);
            header.View.BackColor = SystemColors.Control;
            header.View.TextAlignment = ContentAlignment.MiddleCenter;
            return header;
        }

        /// <summary>
        /// The size boxes show the height and width of the selection's first cell.
        /// </summary>
        private void ShowSizes()
        {
            if (!SelectedCells().Any())
                return;
            SourceGrid.Range selection = _grid.Selection;
            _showingSizes = true;
            _rowHeight.Value = _view.GetRow(selection.StartRow - 1).Height;
            _columnWidth.Value = _view.GetColumn(selection.StartColumn - 1).Width;
            _showingSizes = false;
        }
    }
}
