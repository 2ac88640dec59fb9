/*
 * Base for controls that hold child controls, exposing them through a collection that is created
 * on first read when none has been set.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	[Serializable]
	public abstract class ContainerControl : Control
	{
      
		private ControlCollection _controls;

        public ControlCollection Controls
        {
            get
            {
                if (_controls == null)
                    _controls = new ControlCollection();
                return _controls;
            }
            set { _controls = value; }
        }
	}
}
