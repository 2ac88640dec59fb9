/*
 * One grid row: its height, its index and an ordered list of cells it owns.
 */
using System;
using System.Collections.Generic;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;

namespace JALMENIA.ScreenArchitect.StandardControls.Models.Grid
{
	[Serializable]
	[Element]
	public class GridRow
	{
        public GridRow()
        {
        }

        public GridRow(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        private readonly List<GridCell> _cells = new List<GridCell>();

        [XmlTaggedValue]
        [OrderBy("CellIndex", typeof(GridCell))]
        public List<GridCell> Cells
        {
            get { return _cells; }
        }

        [TaggedValue]
		public int Height { get; set; }

	    [NameSource("row #{0}")]
        [TaggedValue]
		public int RowIndex { get; set; }

		/// <summary>
		/// Copies the index and height and clones each cell into a new list, so adding or removing
		/// cells on the copy leaves the original row unchanged.
		/// </summary>
		public GridRow DeepClone()
		{
            var row = new GridRow(RowIndex);
            row.Height = Height;
			foreach (GridCell cell in Cells)
				row.Cells.Add(cell.DeepClone());
			return row;
		}
	}
}
