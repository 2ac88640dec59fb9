/*
 * Carries the ExcludeFromPreview flag between any designer component and model control that both
 * implement IPreviewExcludable, whatever their control type. Activation is switched off, since
 * both CanActivate overloads return false and both Activate overloads return null. This class
 * therefore only copies the flag onto objects created elsewhere.
 */
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Design.Converter
{
    public class PreviewExcludableContributor : IDualContributor, IDesignToModelContributor, IModelToDesignContributor
    {
        #region IDualContributor Members

        public bool CanActivate(IComponent component)
        {
            return false;
        }

        public Control Activate(IComponent component)
        {
            return null;
        }

        public bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            // Both sides must implement the interface. Otherwise the pair is declined, and the
            // casts below are never reached through a checked call.
            return (destinationControl is IPreviewExcludable) && (sourceComponent is IPreviewExcludable);
        }

        public void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            ((IPreviewExcludable) destinationControl).ExcludeFromPreview =
                ((IPreviewExcludable) sourceComponent).ExcludeFromPreview;
        }

        public bool CanActivate(Control control)
        {
            return false;
        }

        public IComponent Activate(ActivatorDelegate activator, Control control)
        {
            return null;
        }

        public bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return (destinationComponent is IPreviewExcludable) && (sourceControl is IPreviewExcludable);
        }

        /// <summary>
        /// The same flag copy, from model control to designer component.
        /// </summary>
        public void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            ((IPreviewExcludable) destinationComponent).ExcludeFromPreview =
                ((IPreviewExcludable) sourceControl).ExcludeFromPreview;
        }

        #endregion
    }
}
