/*
 * Provides an IController for the document-arrange view whose members only return fixed values or
 * do nothing, so the view can be driven without any items, rendering or session state. Its three
 * methods that return a ViewChange are the only members with any effect: one returns Skip and the
 * other returns Show.
 */
namespace Velneto.PM.Views.Selection
{
    using static FormDocumentArrangeXL;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.Views.Preview;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class DummyController : KioskFormController, IController
    {
        public DummyController(Navigator navigator) : base(navigator)
        {
        }

        public void EnteringForm()
        {
        }

        public ViewChange ShouldShowView()
        {
            // The view itself is skipped, while ShouldShowForm below still returns Show.
            return ViewChange.Skip;
        }

        public void AllThumbnailsReady(ArrayList thumbs)
        {
        }

        public ViewChange ShouldShowForm()
        {
            return ViewChange.Show;
        }

        /// <summary>
        /// A fixed product id, returned whatever the session holds.
        /// </summary>
        public string DefaultProductID { get { return "floppy"; } }

        public void NeedThumbnailImage(int index, int maxDimension)
        {
        }

        public void RelocateDocumentImage(int oldIndex, int newIndex)
        {
        }

        public void RotateDocumentPage(int documentIndex, int maxDimension)
        {
        }

        public void DeleteDocumentPage(int documentIndex)
        {
        }

        /// <summary>
        /// Pages and Selections return null while NumberOfThumbnails returns 0, so any caller must
        /// cope with null lists and an empty count.
        /// </summary>
        public List<IProductItem> Pages { get { return null; } }

        public List<bool> Selections { get { return null; } set { } }

        public bool BatchCaptureMode { get { return false; } set { } }

        public bool InstructionsDisplayed { get { return false; } set { } }

        public string GetThumbnailID(int index)
        {
            return null;
        }

        /// <summary>
        /// None of the events declared in this class are raised anywhere in it.
        /// </summary>
        public event ThumbNailReadyHandler ThumbnailReady;
        public event EventHandler LeavingForm;
        public event EventHandler MaxPagesPerCDCalculated;

        public int NumberOfThumbnails
        {
            get
            {
                return 0;
            }
        }

        public int TotalAvailableDocuments 
        {
            get 
            {
                return 0;
            }
        }

        public int TotalScanned
        {
            get
            {
                return 0;
            }
        }

        public ArrayList CachedImageList 
        { 
            get 
            { 
                // A new empty list is returned on each read, so anything added to it is lost on
                // the next read.
                return new ArrayList(); 
            } 
        }

        public bool BackgroundWorkerRunning
        {
            get { return false; }
        }

        public bool IsArchiveMode 
        {
            get 
            { 
                return false;
            } 
        }

        public int MaxPagesPerCD
        {
            get { return 0; }
        }

        public event EventHandler ShowScanDialog;
        public event EventHandler ShowWaitDialog;
        public event EventHandler CloseWaitDialog;

        public void ScanNewDocument()
        {
        }

        public void NavigateArchive()
        {
        }
    }
}
