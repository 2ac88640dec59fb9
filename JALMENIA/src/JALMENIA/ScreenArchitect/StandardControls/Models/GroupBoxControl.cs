/*
 * Group box container; its clone holds the collection returned by Controls.Clone() rather than the
 * original collection.
 */
using System;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class GroupBoxControl : ContainerControl
	{
        public override object Clone()
        {
            var clone = (GroupBoxControl)MemberwiseClone();
            clone.Controls = (ControlCollection) Controls.Clone();
            return clone;
        }
    }
}
