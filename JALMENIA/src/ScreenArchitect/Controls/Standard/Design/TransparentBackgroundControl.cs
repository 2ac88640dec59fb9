/*
 * Base class for controls whose body lets underlying content show through. It turns off opaque
 * painting, sets a transparent back colour and adds the WS_EX_TRANSPARENT extended window style.
 * It paints a background only when RenderBackground is set or when running on Mono.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenArchitect.Controls.Standard.Design
{
    public class TransparentBackgroundControl : Control
    {
        [DesignOnly(true)]
        internal bool RenderBackground { get; set; }

        protected TransparentBackgroundControl()
        {
            // Clearing Selectable keeps the control from taking focus, and clearing Opaque lets a
            // background be painted when one is wanted.
            SetStyle(ControlStyles.ContainerControl | ControlStyles.Opaque | ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x00000020; // Turn on WS_EX_TRANSPARENT
                return createParams;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Mono ignores WS_EX_TRANSPARENT, so nothing shows through there; the base paints the
            // parent's background behind the transparent back colour instead.
            if (RenderBackground || JALMENIA.Commons.ExceptionHandling.EnvironmentDetails.IsMono) {
                base.OnPaintBackground(pevent);
            }
        }
    }
}
