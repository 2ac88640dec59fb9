using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Shows the preview image of a screen, rendered as it is stored on save.
    /// </summary>
    public partial class PreviewScreenDialog : Form
    {
        private readonly Screen _screen;

        public PreviewScreenDialog(Screen screen)
        {
            InitializeComponent();
            _screen = screen;
            Text = "Preview - " + screen.Name;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            previewPictureBox.Image = IoC.Resolve<IScreenPreviewRenderer>().RenderScreen(this, _screen);
        }
    }
}
