using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.DPS.Preview2;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// The simple passports' preview (the order's passport pictures as thumbnails, the selected one in the passport edit
    /// control; accept/reject, quantity, density, contrast, red eye, KPT, background whitener, rotation; the screen's
    /// classic form and its controller are not in the first commit): its contract with the controller, which the XL view
    /// (FormSimplePreviewPassportXL) drives.
    /// </summary>
    public static class FormSimplePreviewPassport
    {
        public interface IController
        {
            event ThumbNailReadyHandler ThumbnailReady;
            event EventHandler OrderLoaded;
            bool BiometricIDEnabled { get; }
            int MaxImagesPerPage { set; }
            void EnteringForm();
            void LeavingForm();
            void GetRenderedImages();
            void ContinueBtnClicked();
            void CancelBtnClicked();
            void AcceptClicked();
            void RejectClicked();
            void RedeyeClicked();
            void KPTClicked();
            void BGWhitenerClicked();
            void RotateLeftClicked();
            void RotateRightClicked();
            void PassportEditChanged();
            int DensityValue { get; set; }
            int ContrastValue { get; set; }
            int GetQuantity(int index);
            void SetQuantity(int index, int quantity);
            int SelectedProduct { get; }
            void SetProductSelected(int index);
            int FirstImage { set; }
            int NumTotalImages { get; }
            bool IsProductAccepted(int index);
            PreviewProductImage GetProductImage(int index);
            Image GetThumbnailImage(int index);
            DoubleRect GetCropROI(int index);
            List<FormPreviewBase2.OrderSummaryEntry> OrderSummary { get; }
            bool EnableContinueBtn { get; }
            bool EnableAccept { get; }
            bool EnableRedeye { get; }
            bool EnableKPT { get; }
            bool KPTSelected { get; }
            bool EnableBGWhitener { get; }
            bool BGWhitenerSelected { get; }
            bool EnableRotate { get; }
            bool EnableQuantityUp { get; }
            bool EnableQuantityDown { get; }
            bool EnableDensityUp { get; }
            bool EnableDensityDown { get; }
            bool EnableContrastUp { get; }
            bool EnableContrastDown { get; }
        }
    }
}
