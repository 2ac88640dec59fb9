/*
 * Converts labels between PrototypeLabel and LabelControl, copying text alignment, font and fore
 * color in both directions. Fonts go through CopyFont, so each side receives its own Font object.
 * A missing font is replaced by a default one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class LabelContributor : AbstractContributor<PrototypeLabel, LabelControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return (sourceComponent is PrototypeLabel) && (destinationControl is LabelControl);
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
          // Uses as-casts with a null check, so a mismatched pair is skipped silently instead of
          // throwing.
          LabelControl destination = destinationControl as LabelControl;
          PrototypeLabel source = sourceComponent as PrototypeLabel;
          if ((destination != null) && (source != null))
          {
            destination.TextAlign = source.TextAlign;
            // Cloning gives the control its own Font. A Font is disposable, and disposing a shared
            // one would affect both sides.
            destination.Font = CopyFont(source.Font);
            destination.ForeColor = source.ForeColor;
          }
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is PrototypeLabel) && (sourceControl is LabelControl);
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
          LabelControl source = sourceControl as LabelControl;
          PrototypeLabel destination = destinationComponent as PrototypeLabel;

          if ((destination != null) && (source != null))
          {
            destination.TextAlign = source.TextAlign;
            destination.Font = CopyFont(source.Font);
            destination.ForeColor = source.ForeColor;
          }
        }

        /// <summary>
        /// A null font becomes an 8.25 point generic sans serif font, the standard Windows Forms
        /// default size, so the destination never receives null.
        /// </summary>
        private static Font CopyFont(Font font)
        {
            return font != null
                       ? (Font) font.Clone()
                       : new Font(FontFamily.GenericSansSerif, 8.25f);
        }
    }
}
