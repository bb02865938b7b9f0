using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using ImagingPreferencesHelper = Velneto.DPS.AppObjects.ImagingPreferencesHelper;
using EffectsProfileData = Velneto.DPS.AppObjects.EffectsProfileData;
using SetupKioskFormController = Velneto.PM.GUIComponents.SetupKioskFormController;

namespace Velneto.DPS.Admin.SystemConfig
{
    /// <summary>
    /// This class implements the GUI logic/behavior for the imaging preferences screen.
    /// </summary>
    internal class FormSetupImagingPreferencesController : SetupKioskFormController, FormSetupImagingPreferences.IController
    {
        #region Attributes

        /// <summary>
        /// Makes an instance of LoggingHelper.
        /// Do not define with readonly. We want to be able to clean the log file.
        /// </summary>
        private LoggingHelper _log;

        /// <summary>
        /// Stores a reference to the imaging preferences helper object.
        /// </summary>
        private ImagingPreferencesHelper _imagingPrefsHelper;

        /// <summary>
        /// Stores a list containing our effects profile data which is populated using the imaging prefs helper object.
        /// </summary>
        private List<EffectsProfileData> _effectsProfileData;

        /// <summary>
        /// The selected index for the effects profile entry to be displayed/previewed.
        /// </summary>
        private int _selectedIndex = -1;

        #endregion

        #region C'tor & Ops

        public FormSetupImagingPreferencesController(Navigator navigator) : base(navigator)
        {
            _log = new LoggingHelper("FormSetupImagingPreferencesController");
        }

        /// <summary>
        /// Handles any setup tasks that need to occur before the form is displayed.
        /// </summary>
        public void EnteringForm()
        {
            //Make sure we don't already have an instance of the imaging preferences helper.
            if (_imagingPrefsHelper == null)
            {
                _imagingPrefsHelper = new ImagingPreferencesHelper();
            }
        }

        /// <summary>
        /// This method causes whatever set of effects profile data is marked as the selected entry to
        /// be applied to the imaging effects profile data object, which is the data that is used by the
        /// service when processing a capture/render/post image.
        /// </summary>
        /// <returns>true when the selected effects profile entry was successfully applied, false otherwise.</returns>
        public bool ApplyEffectsProfileChanges()
        {
            bool bSuccess = false;

            try
            {
                if (_selectedIndex >= 0)
                {
                    _imagingPrefsHelper.SelectedEffectsProfileEntryName = _effectsProfileData[_selectedIndex].EffectsProfileDataEntryName;

                    if (_imagingPrefsHelper.ApplyEffectsProfileData())
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        _log.LogErr("ApplyImagingPrefChanges - the call to apply the effects profile data failed");
                        bSuccess = false;
                    }
                }
                else
                {
                    _log.LogInfo("ApplyImagingPrefChanges - no new effects profile data to apply");
                    bSuccess = true;
                }
            }
            catch(Exception ex)
            {
                _log.LogErr("ApplyImagingPrefChanges - exception during processing, message = " + ex);
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Invoked by the view when the Save button is selected by the user.
        /// </summary>
        public void SaveBtnClicked()
        {
            // Close form and transition to the previous view.
            HandlePrevious();
        }

        /// <summary>
        /// Invoked by the view when the Cancel button is selected by the user.
        /// </summary>
        public void CancelBtnClicked()
        {
            // Close form and transition to the previous view.
            HandlePrevious();
        }

        /// <summary>
        /// Returns the list of effects profile entries to the view.
        /// </summary>
        /// <returns>a list of EffectProfileData objects</returns>
        public List<EffectsProfileData> GetEffectsListToDisplay()
        {
            try
            {
                if (null == _effectsProfileData)
                {
                    _effectsProfileData = _imagingPrefsHelper.EffectsProfileEntriesData;
                }

                // We just want to make sure we select the effects profile entry that has previously been marked selected.
                string selectedEntryName = _imagingPrefsHelper.SelectedEffectsProfileEntryName;

                for (int i = 0; i < _effectsProfileData.Count; i++)
                {
                    if (_effectsProfileData[i].EffectsProfileDataEntryName.Equals(selectedEntryName))
                    {
                        _selectedIndex = i;
                        break;  // exit the loop
                    }
                }

                if (_selectedIndex < 0)
                {
                    _log.LogWarn("GetEffectsListToDisplay - the selected effects profile entry name = " + selectedEntryName +
                                 " was not found in the imaging preferences data, setting the selected effects profile option to " + _effectsProfileData[0].EffectsProfileDataEntryName);

                    _selectedIndex = 0; // take the first one in the list

                    _imagingPrefsHelper.SelectedEffectsProfileEntryName = _effectsProfileData[_selectedIndex].EffectsProfileDataEntryName;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("GetEffectsListToDisplay - exception during processing, message = " + ex);
            }

            return _effectsProfileData;
        }

        /// <summary>
        /// Property that is used to get/set the selected index for the effects profile list.
        /// </summary>
        /// <value>
        /// The selected effects profile index.
        /// </value>
        public int SelectedEffectsProfileIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (null != _effectsProfileData)
                {
                    if (value >= 0 && value < _effectsProfileData.Count)
                    {
                        _selectedIndex = value;
                    }
                    else
                    {
                        _log.LogErr("SelectedEffectsProfileIndex - caller provided an invalid index = " + value);
                    }
                }
                else
                {
                    _log.LogErr("SelectedEffectsProfileIndex - no effects profile data exists!");
                }
            }
        }

        #endregion
    }
}
