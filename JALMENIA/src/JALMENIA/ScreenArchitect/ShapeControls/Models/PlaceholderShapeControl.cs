/*
 * Model for a placeholder shape that adds only a Link, which is created empty on first read so the
 * getter never returns null. Clone makes a shallow copy that keeps the same Id.
 */
using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.ShapeControls.Models
{
	[Serializable]
    public class PlaceholderShapeControl : Control, ILinkable
	{
	    private Link _link;

        public Link Link
        {
            get
            {
                if (_link == null) _link = new Link();
                return _link;
            }
            set { _link = value; }
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
	}
}
