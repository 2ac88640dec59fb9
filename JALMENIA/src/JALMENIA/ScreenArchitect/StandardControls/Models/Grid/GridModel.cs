/*
 * Grid layout held as a list of columns and a list of rows, with each row owning its cells.
 * Reading a cell through the indexer grows the lists as needed, so any non-negative position can
 * be read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;

namespace JALMENIA.ScreenArchitect.StandardControls.Models.Grid
{
	[Serializable]
	[Element]
	public class GridModel
	{
		private readonly List<GridColumn> _columns = new List<GridColumn>();

		[ElementArray(EaPropertyName = "ColumnIndex", KeyPropertyName = "ColumnIndex")]
		[OrderBy("ColumnIndex", typeof(GridColumn))]
		public List<GridColumn> Columns
		{
			get { return _columns; }
		}

		private readonly List<GridRow> _rows = new List<GridRow>();

		[ElementArray(EaPropertyName = "RowIndex", KeyPropertyName = "RowIndex")]
		[OrderBy("RowIndex", typeof(GridRow))]
		public List<GridRow> Rows
		{
			get { return _rows; }
		}

		/// <summary>
		/// On an empty model, [1, 2] adds columns 0 to 2 and rows 0 and 1, then three cells to row
		/// 1 only, leaving row 0 with no cells. A negative index adds nothing, and the list lookup
		/// then throws.
		/// </summary>
		public GridCell this[int row, int column]
		{
			get
			{
				while (Columns.Count <= column)
					Columns.Add(new GridColumn(Columns.Count));
				while (Rows.Count <= row)
					Rows.Add(new GridRow(Rows.Count));
				GridRow gridRow = Rows[row];
				while (gridRow.Cells.Count <= column)
					gridRow.Cells.Add(new GridCell(gridRow.Cells.Count));
				return Rows[row].Cells[column];
			}
		}

		public int ColumnsCount
		{
			get { return _columns.Count; }
		}

		public int RowsCount
		{
			get { return _rows.Count; }
		}

		public override string ToString()
		{
			return string.Format("{0} x {1} Grid", ColumnsCount, RowsCount);
		}

		/// <summary>
		/// Width is the sum of the column widths and height the sum of the row heights; unset sizes
		/// count as 0.
		/// </summary>
		public Size GetSize()
		{
			int height = 0;
			int width = 0;
			foreach (GridColumn column in Columns)
				width += column.Width;
			foreach (GridRow row in Rows)
				height += row.Height;
			return new Size(width, height);
		}

		public GridModel DeepClone()
		{
			var model = new GridModel();
			foreach (GridColumn column in Columns)
				model.Columns.Add(column.DeepClone());
			foreach (GridRow row in Rows)
				model.Rows.Add(row.DeepClone());
			return model;
		}
	}
}
