/*
 * Defines the contract between the collage banner add-text view and its controller. It has a
 * delegate for per-page preview notifications and a controller interface that extends
 * FormEditAddTextWithPreview.IController. The interface adds the current product, editor and
 * layered composite, text hole attributes, layer indices, justification and a font list. It also
 * has a set of read/write flags that switch individual editing controls on or off.
 */
using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The collage banner add text view's contract with its controller (FormEditAddTextCollageBannerController):
    /// the view that shows it is FormEditAddTextCollageBannerXL.
    /// </summary>
    public static class FormEditAddTextCollageBanner
    {
        /// <summary>
        /// Handlers receive a page number together with the CreativePageInfo for that page.
        /// </summary>
        public delegate void PagePreviewReadyHandler(int page, CreativePageInfo pageInfo);

        public interface IController : FormEditAddTextWithPreview.IController
        {
            CreativePageInfo CurrentProduct { get; set; }
            IEditImage Editor { get; set; }
            ILayeredComposite LayeredComposite { get; set; }
            MGCHelper.TextAttributes CurrentTextHoleAttrs { get; }
            /// <summary>
            /// Write-only: the view can set the preview size but cannot read it back through this
            /// contract.
            /// </summary>
            Size PreviewSize { set; }

            event PagePreviewReadyHandler PagePreviewReady;
            void GetPreview();
            int CurrentLayer { get; set; }
            int ActiveTextLayer { get; set; }
            TextJustification Justification2 { get; set; }
            List<string> FontNameList { get; }

            bool ColorEnabled { get; set; }
            bool FontEnabled { get; set; }
            bool AlignmentEnabled { get; set; }
            bool PositionEnabled { get; set; }
            bool AddTextEnabled { get; set; }
            bool EditTextEnabled { get; set; }
            bool DeleteTextEnabled { get; set; }
            bool SizeUpEnabled { get; set; }
            bool SizeDownEnabled { get; set; }
        }
    }
}
