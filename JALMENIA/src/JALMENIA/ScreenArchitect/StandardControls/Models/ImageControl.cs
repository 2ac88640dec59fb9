/*
 * Image model with a link that is created empty on first read. Cloning copies each field, so the
 * clone refers to the same image object.
 */
using System;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class ImageControl : Control, ILinkable
	{
		public Image Image { get; set; }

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

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
