using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models.Grid
{
	[Serializable]
	public class GridControl : Control
	{
		public GridModel Model { get; set; }

		/// <summary>
		/// The grid model is cloned deeply so edits to the copy leave the original's rows and cells
		/// untouched. A grid placed from the toolbox has no model yet and its copy has none either.
		/// </summary>
		public override object Clone()
		{
			var clone = (GridControl)MemberwiseClone();
			clone.Model = Model?.DeepClone();
			return clone;
		}
	}
}
