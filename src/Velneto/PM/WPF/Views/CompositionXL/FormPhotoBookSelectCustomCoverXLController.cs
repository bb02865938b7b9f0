/*
 * Lets the user pick a custom cover for a photo book. On entry it takes the cover list from State
 * if present; otherwise it builds one from the current product's cover list, keeping only entries
 * with an id and an existing preview file. The cover whose id matches "CCOV-BOOK-COVER-ID" starts
 * selected. Taps move the selection, and Done asks for confirmation when a different cover was
 * chosen. Only OK applies the new cover to the product and records it in State before navigation
 * proceeds.
 */
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Managed data for FormPhotoBookSelectCustomCoverXL.
    /// </summary>
    public class FormPhotoBookSelectCustomCoverXLController : PhotoBookControllerBase, FormPhotoBookSelectCustomCoverXL.IController
    {
        /// <summary>
        /// Source list whose Selected flags track the current choice.
        /// </summary>
        private List<PhotoBookCustomCoverViewModel> _customCovers;
        /// <summary>
        /// Built from _customCovers and sharing the same view model objects, so Selected changes
        /// are visible through both.
        /// </summary>
        private ObservableCollection<PhotoBookCustomCoverViewModel> _covers;
        private PhotoBookCustomCoverViewModel _selectedCustomCover;

        public FormPhotoBookSelectCustomCoverXLController(Navigator navigator)
            : base(navigator)
        {
            hq = new LoggingHelper("FormPhotoBookSelectCoverXLController");
        }

        public override void EnteringForm()
        {
            base.EnteringForm();

            if (State.Contains("photo-book-custom-covers"))
            {
                // A stored value that is null or not this list type becomes an empty list.
                _customCovers = (State["photo-book-custom-covers"] as List<PhotoBookCustomCoverViewModel>) ?? new List<PhotoBookCustomCoverViewModel>();
            }
            else
            {
                List<PhotoBookHelper.CCovInfo> ccovList = PhotoBookHelper.Instance.GetCCovList(_currentProductID);
                _customCovers = new List<PhotoBookCustomCoverViewModel>();
                if ((ccovList != null) && (ccovList.Count > 0))
                {
                    foreach (PhotoBookHelper.CCovInfo ccovInfo in ccovList)
                    {
                        // Covers without an id, or whose preview path is empty or points to no
                        // file, are skipped, so the list can be shorter than ccovList.
                        if (!String.IsNullOrEmpty(ccovInfo.BookCoverId))
                        {
                            string ccovPreviewGlyphPath = PhotoBookHelper.Instance.GetCCovPreviewGlyphPath(ccovInfo);
                            if (!String.IsNullOrEmpty(ccovPreviewGlyphPath) && File.Exists(ccovPreviewGlyphPath))
                            {
                                _customCovers.Add(new PhotoBookCustomCoverViewModel(ccovInfo.BookCoverId, ccovPreviewGlyphPath));
                            }
                        }
                    }
                }
            }

            _covers = new ObservableCollection<PhotoBookCustomCoverViewModel>(_customCovers);

            // If no cover matches, every flag is false and _selectedCustomCover keeps whatever
            // value it already had.
            string selectedCoverId = (string)State["CCOV-BOOK-COVER-ID"];
            foreach (var customCoverModel in _customCovers)
            {
                if (String.Equals(customCoverModel.CoverId, selectedCoverId))
                {
                    customCoverModel.Selected = true;
                    _selectedCustomCover = customCoverModel;
                }
                else
                {
                    customCoverModel.Selected = false;
                }
            }
        }

        public string CurrentProductId
        {
            get
            {
                return (_currentProductID);
            }
        }

        /// <summary>
        /// Clears out all of the 'static' / cached stuff
        /// </summary>
        public void ClearOutEverything()
        {
            // Only the source list and selection are cleared; _covers keeps its items.
            _customCovers?.Clear();
            _selectedCustomCover = null;
        }

        public ObservableCollection<PhotoBookCustomCoverViewModel> Covers
        {
            get
            {
                return (_covers);
            }
        }

        public PhotoBookCustomCoverViewModel SelectedCustomCover
        {
            get
            {
                return (_selectedCustomCover);
            }

            set
            {
                // Setting this raises change notification but does not update the Selected flags,
                // unlike CoverTapped.
                _selectedCustomCover = value;
                RaisePropertyChanged("SelectedCustomCover");
            }
        }

        /// <summary>
        /// Reference comparison leaves exactly one flag set when the tapped model is in the list,
        /// and none otherwise.
        /// </summary>
        public void CoverTapped(PhotoBookCustomCoverViewModel customCoverModel)
        {
            _selectedCustomCover = customCoverModel;

            foreach (var smc in _customCovers)
            {
                smc.Selected = (smc == _selectedCustomCover);
            }
        }

        /// <summary>
        /// Is the back button to be shown?
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override void HandleAction()
        {
            // If the old id is "A", then picking "B" shows the dialog, while "A" or no selection
            // proceeds directly.
            string newCoverId = _selectedCustomCover?.CoverId;
            string oldCoverId = (string)State["CCOV-BOOK-COVER-ID"];

            if (!String.Equals(newCoverId, oldCoverId) && !String.IsNullOrEmpty(newCoverId))
            {
                // OK applies the change through FinishHandleAction; Cancel still leaves the form
                // through base.HandleAction, keeping the old cover.
                MessageBoxModel message = new MessageBoxModel()
                {
                    ContentText = MediaSupport.Instance.GetTextString("Photobook.Ccov.LoseChangesWarning"),
                    Type = MessageWindowType.OkCancel,
                    OkText = "Common.OK",
                    OkCommand = new RpDelegateCommand(o => FinishHandleAction(), o => { return true; }),
                    CancelText = "Common.Cancel",
                    CancelCommand = new RpDelegateCommand(o => base.HandleAction(), o => { return true; })
                };
                ShowMessage(message);
            }
            else
            {
                base.HandleAction();
            }
        }

        /// <summary>
        /// What should the action button show?
        /// </summary>
        public override string ActionTextKey
        {
            get
            {
                return ("Common.Done");
            }
        }

        /// <summary>
        /// Runs later from the OK command, so the comparison is repeated against the current State.
        /// </summary>
        private void FinishHandleAction()
        {
            if (_selectedCustomCover != null)
            {
                string newCoverId = _selectedCustomCover.CoverId;
                string oldCoverId = (string)State["CCOV-BOOK-COVER-ID"];

                if (!String.Equals(newCoverId, oldCoverId) && !String.IsNullOrEmpty(newCoverId))
                {
                    // Cover inputs are cleared before the new cover is set, and AutoFillCovers
                    // runs only after it, so it fills the new cover.
                    ClearCoverInputs();

                    _pbProdInstance.SetBookCover(newCoverId);
                    AutoFillCovers();

                    // Later screens can use this flag and the id to see that the cover changed;
                    // the id also becomes the new baseline for the comparison above.
                    State["photobook-custom-cover-changed"] = true;
                    State["CCOV-BOOK-COVER-ID"] = newCoverId;
                }
            }

            base.HandleAction();
        }

        public override bool HandleStartOver()
        {
            // This relies on EnteringForm having created _customCovers.
            _customCovers.Clear();

            return (base.HandleStartOver());
        }
    }
}
