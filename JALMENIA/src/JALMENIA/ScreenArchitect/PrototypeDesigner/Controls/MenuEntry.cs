/*
 * Mutable holder that pairs a designer CommandID with a display name and an image, all set in the
 * constructor and changeable afterward.
 */
using System.ComponentModel.Design;
using System.Drawing;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls {
    public class MenuEntry {
        public MenuEntry(CommandID commandId, string name, Image image) {
            CommandId = commandId;
            Name = name;
            Image = image;
        }

        public CommandID CommandId { get; set; }
        public string Name { get; set; }
        public Image Image { get; set; }
    }
}
