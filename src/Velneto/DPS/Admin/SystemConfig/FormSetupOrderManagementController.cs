/*
 * Lets the user choose, for each fulfillment column, whether progress is displayed. EnteringForm
 * rebuilds a list holding only the columns that can display progress, the get and set methods work
 * by position in that list, and SaveBtnClicked tells each listed column to save its settings when
 * anything changed, then returns to the previous form.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.SystemConfig
{
    class FormSetupOrderManagementController : KioskFormController, FormSetupOrderManagement.IController
    {
        private bool _bSettingsChanged = false;

        private LoggingHelper _log = new LoggingHelper("FormSetupOrderManagement");
        private FulfillmentStepHelper _fsHelper = new FulfillmentStepHelper();
        /// <summary>
        /// Positions here differ from the helper's column numbers: with helper columns 0 to 3 where
        /// only 1 and 3 can display progress, list index 0 is column 1 and index 1 is column 3.
        /// </summary>
        private List<ColumnInfo> _listColumns = new List<ColumnInfo>();
        
        public FormSetupOrderManagementController(Navigator navigator)
            : base(navigator)
        {
        }

        #region IController Members

        public void EnteringForm()
        {
            try
            {
                _bSettingsChanged = false;

                _fsHelper.InitializeColumnInfo();

                // Cleared on each entry, so re-entering the form does not add the columns twice.
                _listColumns.Clear();
                for (int nColumn = 0; nColumn < _fsHelper.NumberOfColumns; nColumn++)
                {
                    ColumnInfo colInfo = _fsHelper.GetColumnInfo(nColumn);
                    if (colInfo.CanDisplayProgress)
                    {
                        _listColumns.Add(colInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while initializing the form. {0}", exc.ToString());
            }
        }

        public void SaveBtnClicked()
        {
            try
            {
                if (_bSettingsChanged)
                {
                    for (int nColumn = 0; nColumn < _listColumns.Count; nColumn++)
                    {
                        // Each listed column is saved, not only the ones whose flag was toggled.
                        _listColumns[nColumn].SaveSettings();
                    }
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while saving configuration settings. {0}", exc.ToString());
            }

            // Runs even when a save throws; columns after the failing one are then not saved.
            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            HandlePrevious();
        }

        public int NumberColumns
        {
            get
            {
                return _listColumns.Count;
            }
        }

        public bool GetDisplayProgress(int nColumn)
        {
            // Unlike the setter, this has no catch, so an index outside the list throws
            // ArgumentOutOfRangeException to the caller.
            ColumnInfo colInfo = _listColumns[nColumn];
            return colInfo.DisplayProgress;
        }

        public void SetDisplayProgress(int nColumn, bool bDisplayProgress)
        {
            try
            {
                _listColumns[nColumn].DisplayProgress = bDisplayProgress;
                // Reached only when the assignment succeeded, so a bad index is logged and leaves
                // the save button state unchanged.
                _bSettingsChanged = true;
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while storing a configuration setting. {0}", exc.ToString());
            }
        }

        public string GetColumnNameKey(int nColumn)
        {
            try
            {
                return _listColumns[nColumn].LabelKey;
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while getting the column UI name key. {0}", exc.ToString());
            }

            // An empty key comes back when the index is out of range or the lookup fails.
            return "";
        }

        public bool EnableSaveBtn
        {
            get
            {
                return _bSettingsChanged;
            }
        }

        #endregion
    }
}
