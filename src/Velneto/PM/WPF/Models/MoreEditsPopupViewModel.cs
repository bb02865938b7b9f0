/*
 * Keeps the edit buttons of the more-edits popup in the base Items collection. The first ShowPopup
 * (or an explicit Init) builds one button per MoreEditOptions value through EditControlHelper.
 * RefreshMoreEditsItems later rebuilds, in place, only the buttons flagged
 * ReconfigurePerSelectedProduct, for a newly selected product. The members that read Items cast
 * each entry to ContentItem_EditButton. The helper's navigation requests are passed on through the
 * base NavigationRequired event.
 */
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections.ObjectModel;

namespace Velneto.PM.WPF.Models
{
    public class MoreEditsPopupViewModel : PopupViewModel
    {
        #region Data Members

        private bool _initialized;
        EditControlHelper _editControlHelper;
        #endregion

        #region Constructors/Destructors

        public MoreEditsPopupViewModel()
        {
            _editControlHelper = new EditControlHelper();
            _editControlHelper.NavigationRequired += _editControlHelper_NavigationRequired;
        }
        #endregion

        #region Properties
		
		/// <summary>
        /// Gets the number visible edit items.
        /// </summary>
        /// <value>The number visible edit items.</value>
        public int NumVisibleEditItems
		{            
            get
            {
                // Items is null only if the base setter was given null, and that counts as 0. Each
                // entry is cast, so one that is not a ContentItem_EditButton throws
                // InvalidCastException.
                if (Items != null)
                {
                    return Items.Where(x =>
                                       ((ContentItem_EditButton) x).IsVisible).Count();
                }

                return 0;
            }
        }

        #endregion

        #region Methods

	    public bool Init(TnProduct currentThumbnailProd, State state)
        {
            if (currentThumbnailProd == null)
                return false;

            if (state == null)
                return false;

            InitMoreEditControlItems(currentThumbnailProd, state);

            return _initialized = true;
        }

        public bool ShowPopup(TnProduct currentSelectedThumbnail, State state)
        {
            if (currentSelectedThumbnail == null)
                return false;

            if (state == null)
                return false;

            // Buttons are built for the product passed on the first call only. Later calls open
            // the popup as it is, so a change of product needs RefreshMoreEditsItems.
            if (!_initialized)
            {
                Init(currentSelectedThumbnail, state);
            }

            base.ShowPopup();

            return true;
        }

        public bool RefreshMoreEditsItems(TnProduct currentThumbnailProd, State state)
        {
            if (currentThumbnailProd == null)
                return false;

            if (state == null)
                return false;

            try
            {
                if (Items != null)
                {
                    // The projection runs over a copy of Items, so writing Items[index] in the
                    // loop below does not change the collection being enumerated. Positions are
                    // kept: with items A, B, C where only B is flagged, the query yields index 1.
                    var moreEditsItemInfo = new ObservableCollection<object>(Items)
                                            .Select((moreEditItem, index) => new
                                            {
                                                Item = moreEditItem,
                                                Index = index
                                            });

                    var moreEditsItemsToRedetermine = from x in moreEditsItemInfo
                                                      where ((ContentItem_EditButton)x.Item).ReconfigurePerSelectedProduct == true
                                                      select x.Index;


                    if (moreEditsItemsToRedetermine != null)
                    {
                        foreach (var index in moreEditsItemsToRedetermine)
                        {
                            var editCode = ((ContentItem_EditButton)Items[index]).Code;
                            Items[index] = _editControlHelper.GetEditButtonInfo(editCode, currentThumbnailProd, state);
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.LogWarn("Exception occurred attempting to refresh the MoreEdits item " +
                    "collection by updating the ones which need to be reconfigured per product: {0}", ex.ToString());
                return false;
            }

            return true;
        }

        private void InitMoreEditControlItems(TnProduct currentThumbnailProd, State state)
        {
            Items.Clear();

            EditOptions option = EditOptions.None;

            foreach (MoreEditOptions v in System.Enum.GetValues(typeof(MoreEditOptions)))
            {
                try
                {
                    // The enums are matched by member name. A MoreEditOptions name with no
                    // EditOptions member throws ArgumentException and falls back to
                    // EditOptions.None, which still goes to the helper. A null button is skipped.
                    option = (EditOptions)System.Enum.Parse(typeof(EditOptions), v.ToString());
                }
                catch (System.ArgumentException)
                {
                    option = EditOptions.None;
                }

                ContentItem_EditButton button = _editControlHelper.GetEditButtonInfo(option, currentThumbnailProd, state);

                if (button != null)
                {
                    Items.Add(button);
                }
            }
        }

        #region Event Handlers

        private void _editControlHelper_NavigationRequired(string launchName)
        {
            RaiseNavigationRequired(launchName);
        }
        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// PopupViewModel's constructor reads this to create its logger before this class's
        /// constructor body runs, so it must not depend on instance fields.
        /// </summary>
        protected override string LoggingSource
        {
            get { return "MoreEditsPopupViewModel"; }
        }
        #endregion
    }
}
