using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
	/// <summary>
	/// A Viewmodel object which represents the collection of all possible edit control buttons which may or
	/// may not be available at any given transition on the selection screen.  The collection of buttons is
	/// designed to fill up a standard popup control and allow a user to select from infrequently used edit controls.
	/// These edit controls are not displayed in the regular compact edit control items list of the selection screen,
	/// rather if the user must navigate to this secondary popup control in order to choose them.
	/// </summary>
    public class MoreEditsPopupViewModel : PopupViewModel
	{
		private bool _initialized;
        private EditControlHelper _editControlHelper;

		/// <summary>
        /// Constructor
		/// </summary>
		public MoreEditsPopupViewModel()
		{
            this._editControlHelper = new EditControlHelper();
            this._editControlHelper.NavigationRequired += new Action<string>(_editControlHelper_NavigationRequired);
		}

		/// <summary>
		/// This represents the number of visible edits contained in this collection.  This will be useful for determining
		/// whether or not an edit-more button is to be available for the ribbon.
		/// </summary>
		public int NumVisibleEditItems
		{
			get
			{
                if (this.Items != null)
                    return this.Items.Count(x => ((ContentItem_EditButton)x).IsVisible);
                return 0;
			}
		}

		/// <summary>
		/// Initialization - We're using an explicit initialization sequence given that we want to initialize this object prior to having any products
		/// available on the composition rail by all of our views (the Selection view in this case).  Some of the members of this object
		/// require access to the underlying product collection in order to determine visibility, so we preload this object ahead of time.
		/// </summary>
		/// <param name="currentThumbnailProd"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public bool Init(TnProduct currentThumbnailProd, State state)
		{
			// Is it possible to initialize without a thumbnail product?
			if (currentThumbnailProd == null)
				return false;

			if (state == null)
				return false;

			this.InitMoreEditControlItems(currentThumbnailProd, state);
			return _initialized = true;
		}

		/// <summary>
		/// Convenience method which wraps functionality for both initializing (if would not already initialized) and then
		/// launching the popup object.
		/// </summary>
		/// <returns></returns>
		public bool ShowPopup(TnProduct currentSelectedThumbnail, State state)
		{
			if (currentSelectedThumbnail == null)
				return false;

			if (state == null)
				return false;

			if (!_initialized)
				this.Init(currentSelectedThumbnail, state);

			base.ShowPopup();
			return true;

		}
				
		/// <summary>
		/// Only refresh a couple of the edit controls:  Those that are w/ ReconfigurePerSelectedProduct
        /// exposed as true.  These are controls where the state of the control may change every time 
        /// the selected product changes - This is currently true for full-image crop and rotate frame.
		/// </summary>
		/// <returns></returns>
		public bool RefreshMoreEditsItems(TnProduct currentThumbnailProd, State state)
		{
			if (currentThumbnailProd == null)
				return false;

			if (state == null)
				return false;

			// Refresh only the reconfigure per selected product items
			try
			{
				if (this.Items != null)
				{
					IEnumerable<int> itemsOfInterest = new ObservableCollection<object>(this.Items)
															.Select((moreEditItem, index) => new { Item = moreEditItem, Index = (int)index })
															.Where(x => ((ContentItem_EditButton)x.Item).ReconfigurePerSelectedProduct)
															.Select(x => x.Index);
					if (itemsOfInterest != null)
					{
						foreach (int i in itemsOfInterest)
						{
							EditOptions eopt = ((ContentItem_EditButton)this.Items[i]).Code;
							this.Items[i] = _editControlHelper.GetEditButtonInfo(eopt, currentThumbnailProd, state);
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.Log.LogWarn("Exception occurred attempting to refresh the MoreEdits item collection by updating the ones which need to be reconfigured per product: {0}", ex.ToString());
				return false;
			}

			return true;
		}
        		
		/// <summary>
		/// Initialize the listing of edit controls that we'd like to display.
		/// </summary>
		private void InitMoreEditControlItems(TnProduct currentThumbnailProd, State state)
		{
			this.Items.Clear();
			EditOptions eopt = EditOptions.None;
			foreach (MoreEditOptions meo in Enum.GetValues(typeof(MoreEditOptions)))
			{
				try
				{
					eopt = (EditOptions)Enum.Parse(typeof(EditOptions), meo.ToString());
				}
				catch (ArgumentException)
				{
					eopt = EditOptions.None;
				}
				
			    ContentItem_EditButton editButtonInfo = _editControlHelper.GetEditButtonInfo(eopt, currentThumbnailProd, state);
				if (editButtonInfo != null)
					this.Items.Add(editButtonInfo);
			}			

		}

        #region Event handling
        void _editControlHelper_NavigationRequired(string launchName)
        {
            this.RaiseNavigationRequired(launchName);
        }
        #endregion

        #region LoggingSource Implementation
        protected override string LoggingSource
        {
            get { return "MoreEditsPopupViewModel"; }
        }
        #endregion
       
    }
}
