using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class TabControl : ContainerControl
	{
		#region Overrides of ICloneable

		/// <summary>
		/// Returns the tab page at the specified index
		/// </summary>
		/// <remarks>
		/// This indexer will that enables the user to access a tab page by its index.
		/// </remarks>
		/// <param name="index">
		/// [Contract] Index must be a valid index of one of the TabPage controls
		/// </param>
		public TabPage this[int index]
		{
			get
			{
				// Throws if the control at that index is not a TabPage.
				return (TabPage)Controls[index];
			}
		}

		/// <summary>
		/// Shallow copy: unlike panels and group boxes, the tab pages collection is shared with the
		/// original.
		/// </summary>
		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
