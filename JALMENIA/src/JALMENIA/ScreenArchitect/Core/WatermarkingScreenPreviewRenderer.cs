/*
 * Wraps another screen preview renderer and adds a trial watermark. RenderScreen always asks the
 * inner renderer for the image first, then checks the licensing controller. A licensed copy gets
 * that image unchanged; otherwise the watermarker receives it with the trial message, and its
 * result is returned instead. All three collaborators are fixed at construction and must be
 * non-null.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons.Controls;
using JALMENIA.Commons.Licensing;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = System.Windows.Forms.Control;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core
{
    public class WatermarkingScreenPreviewRenderer : IScreenPreviewRenderer
    {
        private const string TrialMessage = "Screen Architect Trial Version - ";
        readonly IScreenPreviewRenderer _innerRenderer;
        readonly ILicensingController _licensingController;
        readonly ITrialWatermarker _watermarker;

        public WatermarkingScreenPreviewRenderer(IScreenPreviewRenderer innerRenderer, ILicensingController licensingController,
                                                 ITrialWatermarker watermarker)
        {
            if (innerRenderer == null)
                throw new ArgumentNullException("innerRenderer");
            if (licensingController == null)
                throw new ArgumentNullException("licensingController");
            if (watermarker==null)
                throw new ArgumentNullException("watermarker");

            this._innerRenderer = innerRenderer;
            this._licensingController = licensingController;
            this._watermarker = watermarker;
        }

        public Image RenderScreen(Control hostControl, PrototypeModel.Screen screen)
        {
            var img = _innerRenderer.RenderScreen(hostControl, screen);
            if (_licensingController.IsLicensed)
            {
                return img;
            }
            // The unwatermarked image is disposed once WatermarkImage returns, so the watermarker
            // must hand back a separate image rather than the one it was given.
            using (img)
            {
                return _watermarker.WatermarkImage(img, TrialMessage);
            }
        }
    }
}
