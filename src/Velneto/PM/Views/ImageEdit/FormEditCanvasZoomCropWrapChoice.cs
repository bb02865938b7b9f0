/*
 * Declares an outer class with an empty constructor and a nested controller interface holding
 * sizes, wrap style, a rectangle, bitmaps, wrap style choices and form entry and exit hooks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditCanvasZoomCropWrapChoice
    {
        #region Constructors

        public FormEditCanvasZoomCropWrapChoice()
        {
        }

        #endregion

        #region Public Interfaces

        public interface IController
        {
            /// <summary>
            /// Size is fully qualified because both System.Drawing and System.Windows are imported
            /// and each defines a Size type.
            /// </summary>
            System.Windows.Size PrintSize { get; set; }
            System.Windows.Size FrameSize { get; set; }
            Velneto.RetailPlatform.Gui.WPF.CanvasWrapCropEditor.WrapStyles WrapStyle { get; set; }
            Rect Roi { get; set; }
            /// <summary>
            /// All three bitmaps are get-only, so callers can read them but cannot assign them
            /// through this interface.
            /// </summary>
            Bitmap SubjectBitmap { get; }
            Bitmap OverlayBitmap { get; }
            Bitmap ProductOverlayBitmap { get; }
            bool ShowRotateButton { get; }
            List<object> WrapStyleChoices { get; }
            string SelectedWrapStyleId { get; set; }

            void EnteringForm();
            void LeavingForm();

            bool ChangesMade { get; }
        }

        #endregion
    }
}
