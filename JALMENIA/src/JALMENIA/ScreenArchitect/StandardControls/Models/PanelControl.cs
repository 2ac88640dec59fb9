/*
 * Container panel with a background color that defaults to black. Its clone holds the collection
 * returned by Controls.Clone(), not the original collection.
 */
using System;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class PanelControl : ContainerControl
	{
	    private Color _backColor = Color.Black;

	    public Color BackColor
	    {
	        get { return _backColor; }
	        set { _backColor = value; }
	    }
	#region Overrides of ICloneable

		public override object Clone()
		{
		    var clone = (PanelControl) MemberwiseClone();
            clone.Controls = (ControlCollection) Controls.Clone();
		    return clone;
		}

		#endregion
	}
}
