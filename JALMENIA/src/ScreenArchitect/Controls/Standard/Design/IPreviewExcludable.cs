/*
 * Lets an object be flagged so that it is left out of previews.
 */
namespace ScreenArchitect.Controls.Standard.Design
{
    public interface IPreviewExcludable
    {
        bool ExcludeFromPreview { get;  set; }
    }
}
