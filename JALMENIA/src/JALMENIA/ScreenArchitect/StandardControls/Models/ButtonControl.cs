/*
 * Model for a clickable control that carries a link, which is created empty on first read.
 */
using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class ButtonControl : Control, ILinkable
	{
	    public ButtonControl()
	    {
	        _link = null;
	    }

	    private Link _link;
	    public Link Link
	    {
	        get
	        {
	            if (_link == null)
	                _link = new Link();
	            return _link;
	        }
	        set
	        {
	            _link = value;
	        }
	    }

	    #region Overrides of ICloneable

		/// <summary>
		/// MemberwiseClone copies fields as they are, so once a Link exists the clone refers to the
		/// same Link object.
		/// </summary>
		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
