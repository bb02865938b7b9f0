using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;


namespace Velneto.PM.Views.InstallBorders
{  
	public class MyGreetingsContentSelectionHelper
	{
		// The controller responsible for updating the sorted collection
		private FormManageMyGreetings.IController MyController;
        private LoggingHelper _log;
		
		private int _nStartRange = -1;
		
		/// <summary>
		///  Create a content selection helper
		/// </summary>
		/// <param name="controller">Controller holding the sorted collection</param>
		/// <param name="logger">Logger used for errors</param>
		public MyGreetingsContentSelectionHelper(FormManageMyGreetings.IController controller, LoggingHelper logger)
		{
			MyController = controller;
            _log = logger;
		}

		/// <summary>
		///  Check to see if the item in the sorted collection is currently selected.
		/// </summary>
		public bool IsSelected(int nContent)
		{
			try
			{
				if (MyController == null)
					return false;

				if (nContent >= 0 && nContent < MyController.ContentFilteredCount)
				{
					return MyController.GetFilteredContentItem(nContent).Selected;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while determining if the content item {0} is selected. {1}",nContent, ex.ToString());
			}
			
			return false;
		}

		/// <summary>
		///  Process selection for the indicated index.
		/// </summary>
		public void ToggleSelection(int nContent)
		{
			try
			{
				if (MyController == null || nContent < 0 || nContent >= MyController.ContentFilteredCount)
					return;

				if (MyController.GetFilteredContentItem(nContent).Selected)
				{
					MyController.GetFilteredContentItem(nContent).Selected = false;
				}
				else
				{
					MyController.GetFilteredContentItem(nContent).Selected = true;
				}
				_nStartRange = nContent;
			}
			catch(Exception ex)
			{
                _log.LogErr("Exception occurred while toggling the selection of content item {0}. {1}",nContent,ex.ToString());
			}
		}

		/// <summary>
		///  Set the selection to a single item.
		/// </summary>
		public void SetSelection(int nContent)
		{
			try
			{
				if (MyController == null || nContent < 0 || nContent >= MyController.ContentFilteredCount)
					return;

				ClearSelection();
				MyController.GetFilteredContentItem(nContent).Selected = true;
				_nStartRange = nContent;
			}
			catch(Exception ex)
			{
                _log.LogErr("Exception occurred while setting the content {0} as selected. {1}",nContent,ex.ToString());
			}
		}

		/// <summary>
		///  Set the selection from the saved start to the indicated nContent.
		/// </summary>
		public void SetSelectionRange(int nContent)
		{
			try
			{
				if (MyController == null || nContent < 0 || nContent >= MyController.ContentFilteredCount)
					return;

				// Default to a single selection, if no start range try and select a single item
				if (_nStartRange < 0)
				{
					SetSelection(nContent);
					return;
				}

				ClearSelection();
			
				// Select the range based upon the saved start range and the passed in end value
				int nLower = nContent;
				int nUpper = nContent;
				
				if (_nStartRange < nContent)
				{
					nLower = _nStartRange;
				}
				else
				{
					nUpper = _nStartRange;
				}

				for (int index = nLower; index <= nUpper; index++)
				{
	                MyController.GetFilteredContentItem(index).Selected = true;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while selecting a range of content items. {0}",ex.ToString());
			}
		}

		/// <summary>
		///  Clear all selections in the content
		/// </summary>
		public void ClearSelection()
		{
			try
			{
				if (MyController == null)
					return;

				for (int i = 0; i < MyController.ContentFilteredCount; ++i)
				{
					MyController.GetFilteredContentItem(i).Selected= false;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while clearing the selected content items. {0}",ex.ToString());
			}
		}

		/// <summary>
		///  Clear the selection for a particular index.
		/// </summary>
		/// <param name="nContent">Filtered content index</param>
		public void ClearSelection(int nContent)
		{
			try
			{
				if (MyController == null || nContent < 0 || nContent >= MyController.ContentFilteredCount)
					return;

				MyController.GetFilteredContentItem(nContent).Selected = false;
				if (_nStartRange == nContent)
				{
					_nStartRange = -1;
				}
			}
			catch(Exception ex)
			{
                _log.LogErr("Exception occurred while clearing the content item {0}. {1}",nContent,ex.ToString());
			}
		}

		/// <summary>
		///  Get the number of items currently selected.
		/// </summary>
		public int CountSelected
		{
			get
			{
				int iResult = 0;
				for (int i = 0; i < MyController.ContentFilteredCount; i++)
				{
					if (MyController.GetFilteredContentItem(i).Selected == true)
						iResult++;
				}
				return iResult;
			}
		}

		/// <summary>
		///  If only a single content item is selected, return the index to that
		///  item.  If the value is not greater than -1 then there is no selection.
		/// </summary>
		/// <returns>Filtered content collection index</returns>
		public int GetSingleSelectedItem()
		{
			try
			{
				if (MyController.ContentFilteredCount <= 0)
					return -1;

				if (CountSelected == 1)
				{
					for (int iIndex = 0; iIndex < MyController.ContentFilteredCount; iIndex++)
					{
						if (MyController.GetFilteredContentItem(iIndex).Selected)
							return iIndex;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while determining the selected order. {0}",ex.ToString());
			}
			return -1;
		}

		/// <summary>
		///  Reset the start of range for shift-click
		/// </summary>
		public void ResetRange()
		{
			_nStartRange = -1;
		}

		/// <summary>
		///  Select all content currently installed.
		/// </summary>
		public void SelectAll()
		{
			try
			{
				for (int index = 0; index < MyController.ContentFilteredCount; index++)
				{
                    MyController.GetFilteredContentItem(index).Selected = true;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while trying to select all items in the collection. {0}",ex.ToString());
			}
		}
    }
}
