using ScreenArchitect.Controls.Standard.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Models
{
    /// <summary>
    /// A designer's note placed on a screen; it can be left out of preview images.
    /// </summary>
    [System.Serializable]
    public class NoteControl : Control, IPreviewExcludable
    {
        public bool ExcludeFromPreview { get; set; }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
