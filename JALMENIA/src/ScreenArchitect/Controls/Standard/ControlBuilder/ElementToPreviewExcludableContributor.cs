/*
 * Restores the preview-exclusion flag on any control that supports it. This contributor takes part
 * in the conversion of every element but never creates a control itself.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Design;

namespace ScreenArchitect.Controls.Standard.ControlBuilder
{
    public class ElementToPreviewExcludableContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            // Accepts every element; controls that do not implement IPreviewExcludable are skipped
            // inside Contribute.
            return true;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            var previewExcludable = destinationControl as IPreviewExcludable;
            if (previewExcludable != null)
            {
                // A missing "ExcludeFromPreview" tag reads as false, so elements saved without the
                // tag are included in the preview.
                previewExcludable.ExcludeFromPreview = TaggedValueUtils.ReadTaggedValue(sourceElement, "ExcludeFromPreview", false);
            }
        }

        public override bool CanActivate(Element sourceElement)
        {
            // Returning false keeps callers that check CanActivate from reaching Activate, which
            // throws.
            return false;
        }

        public override Control Activate(Element sourceElement)
        {
            throw new NotImplementedException("The ElementToPreviewExcludableContributor can not be used to activate elements.");
        }
    }
}
