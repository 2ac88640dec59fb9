/*
 * Row and column styles of a table, kept in two lists whose counts define the table size. DeepCopy
 * builds a new model from copies of each style. ToString reports columns and then rows, so 3
 * columns by 2 rows reads "3 x 2 Table".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	[Element]
	public class TableModel
	{
		private readonly List<ColumnStyle> _columns = new List<ColumnStyle>();

		[XmlTaggedValue]
		public List<ColumnStyle> Columns
		{
			get { return _columns; }
		}

		private readonly List<RowStyle> _rows = new List<RowStyle>();

		[XmlTaggedValue]
		public List<RowStyle> Rows
		{
			get { return _rows; }
		}

		[XmlIgnore]
		public int ColumnsCount
		{
			get { return _columns.Count; }
		}

		[XmlIgnore]
		public int RowsCount
		{
			get { return _rows.Count; }
		}

		public TableModel DeepCopy()
		{
			 var model = new TableModel();
			foreach (ColumnStyle column in Columns)
				model.Columns.Add(column.DeepCopy());
			foreach (RowStyle row in Rows)
				model.Rows.Add(row.DeepCopy());
			return model;
		}

		public override string ToString()
		{
			return string.Format("{0} x {1} Table", ColumnsCount, RowsCount);
		}
	}
}
