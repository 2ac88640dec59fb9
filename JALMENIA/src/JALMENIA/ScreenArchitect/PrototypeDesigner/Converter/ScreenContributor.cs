using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
    /// <summary>
    /// A converter to move data back and forth between a screen.
    /// </summary>
    public class ScreenContributor : AbstractContributor<PrototypeScreen, Screen>
    {
        /// <summary>
        /// Key under which the originating Screen model is kept in the designer screen's State, so
        /// that model-only values survive a round trip.
        /// </summary>
        private const string StateKey = "Screen";

        /// <inheritdoc/>
        /// <remarks>
        /// The <paramref name="destinationControl"/> parameter is of type <see cref="PrototypeModel.Screen"/>.
        /// The <paramref name="sourceComponent"/> parameter is of type <see cref="PrototypeDesigner.Controls.PrototypeScreen"/>.
        /// </remarks>
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return sourceComponent is PrototypeScreen && destinationControl is Screen;
        }

        /// <inheritdoc/>
        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
            var destinationScreen = (Screen) destinationControl;
            var sourceScreen = (PrototypeScreen) sourceComponent;
            destinationScreen.BackColor = sourceScreen.BackColor;

            // This assumes the designer screen was itself created from a Screen model, which
            // stored it under StateKey; a screen with no stored model fails here.
            var storedScreen = (Screen) sourceScreen.State[StateKey];
            // Package and InternalKey are not shown on the designer surface, so they are copied
            // from the stored model instead of from the component.
            destinationScreen.Package = storedScreen.Package;
            destinationScreen.InternalKey = storedScreen.InternalKey;
        }

        /// <inheritdoc/>
        /// <remarks>
        /// The <paramref name="destinationComponent"/> parameter is of type <see cref="PrototypeDesigner.Controls.PrototypeScreen"/>.
        /// The <paramref name="sourceControl"/> parameter is of type <see cref="PrototypeModel.Screen"/>.
        /// </remarks>
        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return sourceControl is Screen && destinationComponent is PrototypeScreen;
        }

        /// <inheritdoc/>
        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
            var prototypeScreen = (PrototypeScreen) destinationComponent;
            // The source model is stored so that converting back can restore values the designer
            // does not display.
            prototypeScreen.State[StateKey] = sourceControl;
            prototypeScreen.BackColor = ((Screen) sourceControl).BackColor;
        }
    }
}
