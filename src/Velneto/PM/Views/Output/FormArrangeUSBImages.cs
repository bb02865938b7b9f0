/*
 * Defines the view for arranging the images on an archive USB, and the controller contract it
 * talks to. The view gets its thumbnails, counts, cache and page state from whatever controller
 * the base form holds, through the nested interface.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Drawn view class allowing drag/drop and removal of images to be placed on the archive USB.
    /// </summary>
    public class FormArrangeUSBImages : KioskFormBase
    {
        #region Private parts

        /// <summary>
        /// Is null when the attached controller does not implement the nested interface, since it
        /// uses an "as" cast.
        /// </summary>
        private FormArrangeUSBImages.IController MyController
        {
            get { return this.Controller as FormArrangeUSBImages.IController; }
        }
        #endregion
        /// <summary>
        /// The view asks for thumbnails by index and receives them through ThumbnailReady. It
        /// reports reordering, page changes and actions back by index.
        /// </summary>
        public interface IController
        {
            int NumberOfThumbnails { get; }
            int PageSize { set; }
            int ThumbnailSize { get; set;}
            int InitialDisplayImageIndex { get; }
            int PrintsOrdered { get; }
            int TotalSelectedImages { get; }
            int MaximumPrintCount { get; }
            ArrayList CachedImageList { get; }

            void EnteringForm(); 

            void AllThumbnailsReady();
            void PageChanged(int newPageNumber);
            void NeedThumbnailImage(int index, int maxDimension);
            void RelocateMovieImage(int oldIndex, int newIndex);
            void HandleAction(int index);
            string GetThumbnailID(int index);
            event ThumbNailReadyHandler ThumbnailReady;
            string DefaultProductID { get; } 
             event EventHandler LeavingForm;

        }

        public FormArrangeUSBImages()
        { 
            
        }

        
    }
}
