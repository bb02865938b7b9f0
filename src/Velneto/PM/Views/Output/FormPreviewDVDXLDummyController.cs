/*
 * Supplies the preview form with a controller whose methods do nothing, whose events are never
 * raised and whose properties return fixed values, for DebugMode runs with no real controller.
 * Because images report 20 of 20 ready, activation calls BeginAnalysis directly; since
 * AnalysisComplete never fires, the form stays busy and Play stays disabled.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    public partial class FormPreviewDVDXL : Velneto.PM.GUIComponents.BralarenFormBaseXL
    {
        public class DummyController : KioskFormController, FormPreviewDVD.IController
        {
            /// <summary>
            /// The navigator is passed straight to the base; MyController supplies null.
            /// </summary>
            public DummyController(Navigator navigator) : base (navigator) { }
            #region IController Members

            public void EnteringForm()
            {

            }

            public void WaitForPreviewImages()
            {
            }

            public void BeginAnalysis()
            {
            }

            public void StartPreview()
            {
            }

            public void StopPreview()
            {
            }

            /// <summary>
            /// Equal to TotalPreviewImagesReady, so the image-wait branch is never taken.
            /// </summary>
            public int TotalPreviewImages
            {
                get { return 20; }
            }

            public int TotalPreviewImagesReady
            {
                get { return 20; }
            }

            /// <summary>
            /// Declared only to satisfy the interface; subscriptions are kept but nothing here
            /// raises them.
            /// </summary>
            public event FormPreviewDVD.PreviewImageReadyHandler PreviewImageReady;
            public event FormPreviewDVD.AllPreviewImagesReadyHandler AllPreviewImagesReady;
            public event FormPreviewDVD.AnalysisProgressHandler AnalysisProgress;
            public event FormPreviewDVD.AnalysisCompleteHandler AnalysisComplete;
            public event FormPreviewDVD.PreviewCompleteHandler PreviewComplete;

            public long PreviewWindowHandle
            {
                set
                {
                }
            }

            public int Volume
            {
                get
                {
                    return 50;
                }
                set
                {
                }
            }

            /// <summary>
            /// A value above zero makes the form show the volume slider, set to the 50 that Volume
            /// returns.
            /// </summary>
            public int SystemVolume
            {
                get { return 50; }
            }

            /// <summary>
            /// Fixed at 1 with a maximum of 1, so both quantity buttons end up disabled and the
            /// discarded setter never matters.
            /// </summary>
            public int DVDQuantity
            {
                get
                {
                    return 1;
                }
                set
                {
                }
            }

            public int DVDMaxQuantity
            {
                get { return 1; }
            }

            public bool RenderErrorOccurred
            {
                get { return false; }
            }

            #region IController Members


            /// <summary>
            /// Always asks for the form to be activated.
            /// </summary>
            public ViewChange ShouldShowForm()
            {
                return ViewChange.KioskViewActivated;

            }

            #endregion
            #endregion


        }
    }
}
