/*
 * Converts link labels between PrototypeLinkLabel and LinkLabelControl, copying text alignment,
 * font and color in both directions. The component keeps its text color in a property named Color,
 * while the control uses ForeColor, so the two names are mapped onto each other.
 */
using System.ComponentModel;
using System.Drawing;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class LinkLabelContributor : AbstractContributor<PrototypeLinkLabel, LinkLabelControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (destinationControl is LinkLabelControl) && (sourceComponent is PrototypeLinkLabel);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            LinkLabelControl destination = destinationControl as LinkLabelControl;
            PrototypeLinkLabel source = sourceComponent as PrototypeLinkLabel;
            // A mismatched pair fails the as-casts and is skipped without an exception.
            if ((destination != null) && (source != null))
            {
              destination.TextAlign = source.TextAlign;
              destination.Font = CopyFont(source.Font);
              // The component's Color feeds the control's ForeColor; the reverse method maps
              // ForeColor back to Color.
              destination.ForeColor = source.Color;
            }
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeLinkLabel) && (sourceControl is LinkLabelControl);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
          LinkLabelControl source = sourceControl as LinkLabelControl;
          PrototypeLinkLabel destination = destinationComponent as PrototypeLinkLabel;

          if ((destination != null) && (source != null))
          {
            destination.TextAlign = source.TextAlign;
            destination.Font = CopyFont(source.Font);
            destination.Color = source.ForeColor;
          }
        }

        /// <summary>
        /// Works as in LabelContributor: a null font becomes 8.25 point generic sans serif, and any
        /// other font is cloned so both sides get separate Font objects.
        /// </summary>
        private static Font CopyFont(Font font)
        {
            return font != null
                       ? (Font) font.Clone()
                       : new Font(FontFamily.GenericSansSerif, 8.25f);
        }
    }
}
