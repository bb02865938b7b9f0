using System;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Provides a reusable content selection management object that is based on the 
	/// Windows defaults of LeftButton, CTRL-LeftButton, and SHIFT-LeftButton.
	/// </summary>
	/// <remarks>
	/// It is deemed more important to include a selection management object than
	/// to guarantee that the filtered information being managed by the object is 
	/// exactly consistent between calls.
	/// </remarks>
	public class ContentSelectionHelper
	{
        private FormManageBorders.IController MyController;
		private LoggingHelper _log;
		private int _nStartRange = -1;
		private int _nSelected;

		/// <summary>
		/// Constructor (requires valid controller instance).
		/// </summary>
		/// <param name="controller">Valid controller interface.</param>
		/// <param name="logger">Valid logger object.</param>
		public ContentSelectionHelper(FormManageBorders.IController controller, LoggingHelper logger)
		{
            MyController = controller;
			_log = logger;
			_nSelected = 0;
		}

    
		/// <summary>
		/// Determines if the indicated filtered content is selected.
		/// </summary>
		/// <param name="nContent">Zero-based index of a filtered content item.</param>
		/// <returns>True if the item is selected, false if it is not selected.</returns>
        public bool IsSelected(int nContent)
        {
            try
            {
                if (null == MyController) return false;
                if ((nContent >= 0) && (nContent < MyController.ContentFilteredCount))
                {
                    return MyController.GetFilteredContentItem(nContent).Selected;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while determining if the content item {0} is selected. {1}", nContent, ex.ToString());
            }

            return false;
        }

		/// <summary>
		/// Adds or removes the selected filtered content (Left-Click AND CTRL-Left-Click).
		/// </summary>
		/// <param name="nContent">Zero-based index of a filtered content item.</param>
        public void ToggleSelection(int nContent)
        {
            try
            {
                if ((null == MyController) || (nContent < 0) || (nContent >= MyController.ContentFilteredCount)) return;

                if (MyController.GetFilteredContentItem(nContent).Selected)
                {
                    MyController.GetFilteredContentItem(nContent).Selected = false;
                    _nSelected--;
                }
                else
                {
                    MyController.GetFilteredContentItem(nContent).Selected = true;
                    _nSelected++;
                }
                _nStartRange = nContent;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while toggling the selection of content item {0}. {1}", nContent, ex.ToString());
            }
        }

		/// <summary>
		/// Indicates the only selected filtered content (Left-Click).
		/// </summary>
		/// <param name="nContent">Zero-based index of a filtered content item.</param>
        public void SetSelection(int nContent)
        {
            try
            {
                if ((null == MyController) || (nContent < 0) || (nContent >= MyController.ContentFilteredCount)) return;

                ClearSelection();
                MyController.GetFilteredContentItem(nContent).Selected = true;
                _nStartRange = nContent;
                _nSelected = 1;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting the content {0} as selected. {1}", nContent, ex.ToString());
            }
        }

		/// <summary>
		/// Indicates that a range of the filtered content is selected (SHIFT-Left-Click).
		/// </summary>
		/// <param name="nContent">Zero-based index of a filtered content item.</param>
        public void SetSelectionRange(int nContent)
        {
            try
            {
                if ((null == MyController) || (nContent < 0) || (nContent >= MyController.ContentFilteredCount)) return;

                if (_nStartRange < 0)
                {
                    SetSelection(nContent);
                    return;
                }

                ClearSelection();
                int nLow = nContent, nHigh = nContent;

                if (_nStartRange < nContent)
                {
                    nLow = _nStartRange;
                }
                else
                {
                    nHigh = _nStartRange;
                }

                while (nLow <= nHigh) 
                {
                    MyController.GetFilteredContentItem(nLow).Selected = true;
                    _nSelected++;
                    nLow++;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while selecting a range of content items. {0}", ex.ToString());
            }
        }

		/// <summary>
		/// Clears the selected state of all filtered content.
		/// </summary>
        public void ClearSelection()
        {
            try
            {
                if (null == MyController) return;

                for (int i = 0; i < MyController.ContentFilteredCount; i++)
                {
                    MyController.GetFilteredContentItem(i).Selected = false;
                }
                _nSelected = 0;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while clearing the selected content items. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Clears the selected state of one of the filtered content.
		/// </summary>
		/// <param name="nContent">Zero-based index of a filtered content item.</param>
        public void ClearSelection(int nContent)
        {
            try
            {
                if ((null == MyController) || (nContent < 0) || (nContent >= MyController.ContentFilteredCount)) return;

                MyController.GetFilteredContentItem(nContent).Selected = false;
                _nSelected--;

                // Reset the selection range if the selected 
                // items are being cleared.
                if (_nStartRange == nContent)
                {
                    _nStartRange = -1;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while clearing the content item {0}. {1}", nContent, ex.ToString());
            }
        }

		/// <summary>
		/// Gets the number of content items currently selected.
		/// </summary>
		public int CountSelected
		{
			get { return _nSelected; }
		}

        /// <summary>
        /// Retrieve the selected item if only one selected item, otherwise return -1.
        /// </summary>
        /// <returns>Table index of the selected item or -1 if not exactly one selected item.</returns>
        public int GetSingleSelectedItem()
        {
            try
            {
                if (MyController.ContentFilteredCount <= 0) return -1;

                if (1 == _nSelected)
                {
                    for (int i = 0; i < MyController.ContentFilteredCount; i++)
                    {
                        if (MyController.GetFilteredContentItem(i).Selected) return i;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while determining the selected order. {0}", ex.ToString());
            }

            return -1;
        }

		/// <summary>
		/// Clears any previously indicated indication of the SHIFT-Left-Click range.
		/// </summary>
        public void ResetRange()
        {
            _nStartRange = -1;
        }

		/// <summary>
		/// Selects all of the filtered contents (CTRL-A).
		/// </summary>
        public void SelectAll()
        {
            try
            {
                _nSelected = 0;
                for (int i = 0; i < MyController.ContentFilteredCount; i++)
                {
                    if (MyController.GetFilteredContentItem(i).Displayed)
                    {
                        MyController.GetFilteredContentItem(i).Selected = true;
                        _nSelected++;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to select all items in the collection. {0}", ex.ToString());
            }
        }
	}
}
