/*
 * Declares the view for the low-resolution movie rendering wait, plus the controller contract it
 * uses: preview counts, a render error flag, and four events a controller raises as rendering and
 * analysis progress.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Progress screen while waiting for low-resolution movies to render to disk
    /// </summary>
    public class FormBypassPreviewUSB : KioskFormBase
    {
        #region Private parts

        /// <summary>
        /// The "as" cast yields null when the assigned controller does not implement IController.
        /// </summary>
        private FormBypassPreviewUSB.IController MyController
        {
            get { return this.Controller as FormBypassPreviewUSB.IController; }
        }
        #endregion
        public interface IController
        {


            void EnteringForm();
            /// <summary>
            /// Call after EnteringForm, which finds the USB product and its movie inputs that this
            /// starts rendering.
            /// </summary>
            void WaitForPreviewImages();
            int TotalPreviewImages { get; }
            int TotalPreviewImagesReady { get; }
            bool RenderErrorOccurred { get; }

            event PreviewImageReadyHandler PreviewImageReady;
            event AllPreviewImagesReadyHandler AllPreviewImagesReady;
            event AnalysisProgressHandler AnalysisProgress;
            event AnalysisCompleteHandler AnalysisComplete;

        }


        public FormBypassPreviewUSB()
        {

        }

        /// <summary>
        /// totalImagesReady is a running total of ready images, not a single image's index.
        /// </summary>
        public delegate void PreviewImageReadyHandler(int totalImagesReady);
        public delegate void AllPreviewImagesReadyHandler();
        public delegate void AnalysisProgressHandler(int percentComplete);
        public delegate void AnalysisCompleteHandler();
    }
}
