/*
 * Width and index of one grid column.
 */
using System;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;

namespace JALMENIA.ScreenArchitect.StandardControls.Models.Grid
{
	[Serializable]
	[Element]
	public class GridColumn
	{
	    public GridColumn()
	    {
	    }

	    public GridColumn(int columnIndex)
        {
            ColumnIndex = columnIndex;
        }

	    [TaggedValue]
		public int Width { get; set; }

		[TaggedValue]
        [NameSource("column #{0}")]
		public int ColumnIndex { get; set; }

		/// <summary>
		/// Both fields are ints, so the memberwise copy is fully independent of the original.
		/// </summary>
		public GridColumn DeepClone()
		{
            return (GridColumn)MemberwiseClone();
		}
	}
}
