using System.Collections.Generic;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    /// <summary>
    /// Represents a loaded screen.
    /// </summary>
    public class LoadedScreen
    {
        private readonly Dictionary<Control, IComponent> _controlMappings;
        private readonly Screen _screen;

        /// <summary>
        /// Initializes a new <see cref="LoadedScreen"/> with the specified parameters.
        /// </summary>
        public LoadedScreen(Screen screen, Dictionary<Control, IComponent> controlMappings)
        {
            // Both values are kept as given and not copied, so later changes to the dictionary are
            // visible through this object.
            _screen = screen;
            _controlMappings = controlMappings;
        }

        /// <summary>
        /// Gets the screen model.
        /// </summary>
        public Screen Screen
        {
            get { return _screen; }
        }

        /// <summary>
        /// Gets the mappings between model controls and component controls.
        /// </summary>
        public Dictionary<Control, IComponent> ControlMappings
        {
            // Keys are model controls and values are the designer components they were converted
            // to or from.
            get { return _controlMappings; }
        }
    }
}
