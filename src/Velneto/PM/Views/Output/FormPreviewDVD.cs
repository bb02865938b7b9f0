using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Common;
using Velneto.PM.MIKEObjects;


namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormPreviewDVD.
    /// </summary>
    
    // Subform defintions
    public class FormPreviewDVD : KioskFormBase {

        /* Interface that the real controller should implement. */
        public interface IController {
            void EnteringForm();
            void WaitForPreviewImages();
            void BeginAnalysis();
            void StartPreview();
            void StopPreview();
            
            int TotalPreviewImages { get;}
            int TotalPreviewImagesReady { get;}
            long PreviewWindowHandle { set;}
            int Volume { get; set;}
            int SystemVolume { get;}
            int DVDQuantity { get;set;}
            int DVDMaxQuantity { get;}
            bool RenderErrorOccurred { get; }

            event PreviewImageReadyHandler PreviewImageReady;
            event AllPreviewImagesReadyHandler AllPreviewImagesReady;
            event AnalysisProgressHandler AnalysisProgress;
            event AnalysisCompleteHandler AnalysisComplete;
            event PreviewCompleteHandler PreviewComplete;
        }

        /* Callback for a single preview image */
        public delegate void PreviewImageReadyHandler(int totalImagesReady);

        /* Callback for all preview images */
        public delegate void AllPreviewImagesReadyHandler();

        /* Callback for analysis progress */
        public delegate void AnalysisProgressHandler(int percentComplete);

        /* Callback for analysis complete */
        public delegate void AnalysisCompleteHandler();

        /* Callback for preview complete */
        public delegate void PreviewCompleteHandler();
        
        private IController MyController {
            get { return this.Controller as IController; }
        }
    }
}
