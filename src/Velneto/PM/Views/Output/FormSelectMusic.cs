/*
 * Declares the contract between the music selection view and its controller: the methods,
 * properties and events the view may call or subscribe to, plus the delegate types those events
 * use. The view reaches its controller only through the MyController cast.
 */
using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// This class provides the view functionality for the Music selection form.
    /// </summary>
    public class FormSelectMusic : KioskFormBase
    {
        /// <summary>
        /// The as cast yields null, not an exception, when the assigned controller does not
        /// implement IController.
        /// </summary>
        private IController MyController { get { return Controller as IController; } }

        public interface IController
        {
            // Methods
            void EnteringForm();
            void AnalyzePreview();
            void StartPreview();
            void StopPreview();
            int GetNumberOfCategories();
            String GetCategoryText(String categoryName);
            String CategoryNameAt(int tabIndex);
            int GetNumberOfSongsInCategory(String categoryName);
            String[] GetSongNamesOnPage();
            String GetSongPath();
            void PageChanged(int page);
            void SetSong(int songIndex);
            int IsCurrentSongOnPage();

            // Create properties for this view controller interface.
            int NumberOfSongsOnPage { get; }
            String MediaState { set; }
            int ActiveTab { get; set; }
            /// <summary>
            /// Write-only, so the view can hand the controller a window handle but never read it
            /// back.
            /// </summary>
            long PreviewWindowHandle { set; }
            bool IsFirstPage { get; }
            bool IsLastPage { get; }
            bool RenderErrorsOccurred { get; }
            int Volume { get; set; }
            int SystemVolume { get; }

            // Create Events
            event AnalysisProgressHandler AnalysisProgress;
            event AnalysisCompleteHandler AnalysisComplete;
            event PreviewCompleteHandler PreviewComplete;
        }

        //
        // Delegates
        //
        public delegate void AnalysisProgressHandler(int percentComplete);
        /// <summary>
        /// Both handler types take no arguments, so subscribers learn only that analysis or preview
        /// finished.
        /// </summary>
        public delegate void AnalysisCompleteHandler();
        public delegate void PreviewCompleteHandler();
    }
}
