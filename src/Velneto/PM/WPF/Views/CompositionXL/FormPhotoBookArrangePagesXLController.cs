/*
 * Drives a screen for reordering the pages of a photo book. On entry it reads the page-set view
 * models, and any page composition info, from the shared State. MovePage reorders the pages in the
 * product and keeps the composition info list in the same order. For duplex books it also
 * recalculates layouts from the lowest affected index, then rebuilds the page sets. Done writes
 * the lists back to State only after at least one move, while Start Over and timeout stop
 * rendering and clear the base _pageSets.
 */
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Class that acts as the Controller for FormPhotoBookArrangePagesXL.xaml.
    /// </summary>
    public class FormPhotoBookArrangePagesXLController : PhotoBookControllerBase, FormPhotoBookArrangePagesXL.IController, INotifyPropertyChanged
    {
        /// <summary>
        /// Working list of page sets; it is replaced by a rebuilt list after each move and is what
        /// HandleAction writes back to State.
        /// </summary>
        private List<PhotoBookPageSetViewModel> _pageSetsList;
        /// <summary>
        /// Set at the very start of MovePage, before the try, so it stays true even when the move
        /// fails; it alone decides whether HandleAction writes back.
        /// </summary>
        private bool _pageSetsChanged;
        /// <summary>
        /// Stays null when State has no composition info, and MovePage then skips reordering it;
        /// otherwise it is kept index-aligned with the product's pages.
        /// </summary>
        private List<PageCompositionInfo> _pageCompositionInfoList;

        #region Accessors
        public bool IsCustomCover
        {
            get
            {
                return (_isCustomCover);
            }
        }

        public bool HasTitlePage
        {
            get
            {
                return (_pbProdInstance.HasTitlePage);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the FormPhotoBookArrangePagesXLController class.
        /// </summary>
        public FormPhotoBookArrangePagesXLController(Navigator navigator)
            : base(navigator)
        {
            hq = new LoggingHelper("FormPhotoBookArrangePagesXLController");
        }

        /// <summary>
        /// Entering form logic.
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();

            // The page sets must already be stored in State as a List of this view model, because
            // the collection below is built directly from it.
            _pageSetsList = State["photobook-page-sets"] as List<PhotoBookPageSetViewModel>;
            
            PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(_pageSetsList);
            
            // Composition info is optional, so it is only read when present.
            if (State.Contains("photobook-page-composition-info"))
            {
                _pageCompositionInfoList = (List<PageCompositionInfo>)State["photobook-page-composition-info"];
            }
        }

        /// <summary>
        /// Indices are page positions in the product; for example, moving 5 to 2 gives minNumPages
        /// 2, so pages 2 to the end are relaid out (duplex) and page sets are rebuilt from 2.
        /// </summary>
        public void MovePage(int oldIndex, int newIndex)
        {
            _pageSetsChanged = true;

            // For duplex only...
            if (_isDuplex)
            {
                // Show busy dialog...
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => ShowProgress()));
            }

            // The busy dialog was queued with BeginInvoke and so runs asynchronously; because
            // errors are caught and logged below, the matching hide call after this block still
            // runs.
            try
            {
                // For duplex, since page sides swap, we must recalculate the layouts
                // for all pages from the lower number of pages to the end of the product...
                int minNumPages = oldIndex > newIndex ? newIndex : oldIndex;

                ((IMultiPageProductInstance4)_pbProdInstance).MovePage(oldIndex, newIndex);
                if (_pageCompositionInfoList != null)
                {
                    // Remove then insert puts the item at final position newIndex: [A,B,C,D]
                    // moving 0 to 2 becomes [B,C,A,D].
                    PageCompositionInfo movedPageInfo = _pageCompositionInfoList[oldIndex];
                    _pageCompositionInfoList.RemoveAt(oldIndex);
                    _pageCompositionInfoList.Insert(newIndex, movedPageInfo);
                }

                if (_isDuplex)
                {
                    // Recalculate layout...
                    for (int pageIndex = minNumPages; pageIndex < _pbProdInstance.NumberofPagesInProduct; ++pageIndex)
                    {
                        ((ISpecialtyProductPart)(_pbProdInstance.GetPhotoBookPage(pageIndex))).RecalculateLayout(true);
                    }
                }

                // A copy is needed because the working list is cleared next, yet RebuildPageSets
                // still needs the existing view models alongside minNumPages.
                List<PhotoBookPageSetViewModel> currentPageSets = new List<PhotoBookPageSetViewModel>();
                foreach (var pageSetModel in _pageSetsList)
                {
                    currentPageSets.Add(pageSetModel);
                }

                _pageSetsList.Clear();
                PageSets.Clear();

                _pageSetsList = RebuildPageSets(currentPageSets, minNumPages);

                // PageSets is reassigned to a new collection rather than refilled, so bindings see
                // a replaced property.
                PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(_pageSetsList);

                currentPageSets.Clear();
            }
            catch (Exception ex)
            {
                // A failure partway leaves earlier steps in effect, for example pages moved in the
                // product but page sets not rebuilt.
                hq.LogErr("Error moving page within book: {0}", ex.ToString());
            }

            if (_isDuplex)
            {
                // Hide busy dialog...
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => HideProgress()));
            }
        }

        /// <summary>
        /// Do not show Back button
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override string ActionTextKey
        {
            get
            {
                return ("Common.Done");
            }
        }

        /// <summary>
        /// Handle the Done button
        /// </summary>
        public override void HandleAction()
        {
            // Rendering is stopped before State is updated and navigation continues.
            StopRenderingPageSets(ImageSize.TOOSMALL);
            if (_pageSetsChanged)
            {
                State["photobook-page-sets"] = _pageSetsList;
                // Composition info is written back only if it existed in State, matching how
                // EnteringForm read it.
                if (State.Contains("photobook-page-composition-info"))
                {
                    State["photobook-page-composition-info"] = _pageCompositionInfoList;
                }
            }
            base.HandleAction();
        }

        /// <summary>
        /// Handle the StartOver button
        /// </summary>
        public override bool HandleStartOver()
        {
            StopRenderingPageSets(ImageSize.TOOSMALL);
            // _pageSets is the base-class collection, separate from _pageSetsList; it is emptied
            // before a new order starts.
            if (_pageSets != null)
            {
                // Need to clear this before new print starts
                _pageSets.Clear();
            }
            return (base.HandleStartOver());
        }

        public override void HandleTimeout()
        {
            // Same cleanup as Start Over, so a timed-out session leaves no page sets behind.
            StopRenderingPageSets(ImageSize.TOOSMALL);
            if (_pageSets != null)
            {
                // Need to clear this off
                _pageSets.Clear();
            }
            base.HandleTimeout();
        }

        #region UI Helpers
        public string TitleText
        {
            get
            {
                // The title is looked up from the media text resources on each read.
                string txt = MediaSupport.Instance.GetTextString("FormPhotoBookArrangePagesXL.Title");
                return (txt);
            }
        }

        /// <summary>
        /// Called through the dispatcher from MovePage; these properties drive the view's busy
        /// overlay.
        /// </summary>
        protected void ShowProgress()
        {
            BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
            IndeterminateProgress = true;
            ViewBusy = true;
        }

        protected void HideProgress()
        {
            IndeterminateProgress = false;
            ViewBusy = false;
        }
        #endregion
    }
}
