using System;
using Velneto.DPS.Preview2;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>The progress (percent) of loading the order's pictures into the image selection.</summary>
    public delegate void LoadOrderEventHandler(int nPercentComplete);

    /// <summary>
    /// The simple passports' image selection (the pictures of the order, accepted or not, as thumbnails; the screen is not
    /// in the first commit): its contract with the controller (FormSimpleSelectImageController).
    /// </summary>
    public static class FormSimpleSelectImage
    {
        public interface IController
        {
            event ThumbNailReadyHandler ThumbnailReady;
            event LoadOrderEventHandler LoadOrderEvent;
            void EnteringForm();
            void GetRenderedImages();
            void LeavingForm();
            FormPreviewBase2.TNView TNViewMode { get; set; }
            String GetImageName(int index);
            bool GetImageAccepted(int index);
            bool SetImageAccepted(int index, bool selected);
            void SelectAll();
            void DeselectAll();
            int NumAcceptedImages { get; }
            int NumTotalImages { get; }
            void ContinueBtnClicked();
            void CancelBtnClicked();
            int TopImage { get; set; }
        }
    }
}
