/*
 * Container laid out as a table. Its model keeps the row and column styles. Each child's cell is
 * stored as "Row" and "Column" strings in that child's attached properties, keyed by this table.
 */
using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class TableControl : ContainerControl
	{
		private TableModel _model = new TableModel();

		public TableModel Model
		{
		    get { return _model; }
		    set { _model = value; }
		}

        public override object Clone()
        {
            var clone = (TableControl)MemberwiseClone();
            clone.Model = _model.DeepCopy();
            return clone;
        }

        /// <summary>
        /// Null or empty text gives 1 and unparseable text gives -1; for example "3" gives 3 and
        /// "x" gives -1.
        /// </summary>
        private int ParseInt(string value)
		{
			int val;
			if (string.IsNullOrEmpty(value))
				val = 1;
			else if (!int.TryParse(value, out val))
				val = -1;
			return val;
		}

		public CellPosition GetPosition(Control control)
		{
			var props = control.AttachedProperties[this];
			// Both keys are needed; if either is missing the control gets Undefined, which is not
			// a valid position.
			if(props.HasProperty("Row") && props.HasProperty("Column"))
			{
				int column = ParseInt(props["Column"]);
				int row = ParseInt(props["Row"]);
				return new CellPosition(row, column);
			}
			return CellPosition.Undefined;
		}

		public void SetPosition(Control control, CellPosition position)
		{
			var props = control.AttachedProperties[this];
			props["Column"] = position.Column.ToString();
			props["Row"] = position.Row.ToString();
		}
	}

	public class CellPosition
	{
		public CellPosition(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public CellPosition()
		{
		}

		public static CellPosition Undefined
		{
			get
			{
				return new CellPosition(-1, -1);
			}
		}

		public int Row { get; set; }
		public int Column { get; set; }
		/// <summary>
		/// Both coordinates must be non-negative; the parameterless constructor yields 0, 0, which
		/// counts as valid.
		/// </summary>
		public bool IsValid
		{
			get { return Row >= 0 && Column >= 0; }
		}
	}
}
