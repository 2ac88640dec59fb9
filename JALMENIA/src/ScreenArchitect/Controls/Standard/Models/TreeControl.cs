/*
 * Tree control model that carries its tree data as Model.
 */
using ScreenArchitect.Controls.Standard.Models.Tree;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Models
{
	[System.Serializable]
	public class TreeControl : Control
	{
		public TreeModel     Model { get; set; }


		#region ICloneable Members

		public override object Clone()
		{
			var clone = (TreeControl) MemberwiseClone();
			// The memberwise copy would share Model, so it is replaced with the result of
			// Model.DeepClone.
			clone.Model = Model.DeepClone();
			return clone;
		}

		#endregion
	}
}
