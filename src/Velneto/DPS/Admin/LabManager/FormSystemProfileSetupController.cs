/*
 * Lets a setup form view and change the selected system profile and the transfer rate stored under
 * "DLS"/"TransferRateToDLS". EnteringForm caches both values, and the profile count, from
 * SystemProfileHelper and TaskTimesHelper into fields that the properties read and change. Save
 * writes both values back, then navigates to "previous"; Cancel navigates without writing. Until
 * EnteringForm runs, the fields keep their defaults (null, 0, 0).
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LabMgr;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.LabManager
{
	internal class FormSystemProfileSetupController : SetupKioskFormController, 
		                                              FormSystemProfileSetup.IFormSystemProfileSetupController
	{
		private String _selectedProfile;
		private int _numProfiles;
		private int _transferRateToDLS;
        /// <summary>
        /// The same category and property key are used for reading in EnteringForm and writing in
        /// Save, so both calls address one setting.
        /// </summary>
        private string categoryDLS = "DLS";
        private string propTransferRate = "TransferRateToDLS";

		#region constructor

		public FormSystemProfileSetupController(Navigator navigator) : base (navigator)
		{
		}

		#endregion constructor

		#region IFormSystemProfileSetupController members

		public void Save()
		{
            SystemProfileHelper.SelectedProfile = SelectedProfile;
            TaskTimesHelper.SetProperty(categoryDLS, propTransferRate, _transferRateToDLS);
			Navigator.Navigate("previous");
		}

		public void Cancel()
		{
			Navigator.Navigate("previous");
		}

		public void EnteringForm()
		{
			// Initialize runs first, before SelectedProfile and NumProfiles are read from the
			// helper.
			SystemProfileHelper.Initialize();
			_selectedProfile = SystemProfileHelper.SelectedProfile;
			_numProfiles = SystemProfileHelper.NumProfiles;
			_transferRateToDLS = TaskTimesHelper.GetProperty(categoryDLS, propTransferRate);
		}

		/// <summary>
		/// Profile lookups go straight to the helper rather than to the cached fields.
		/// </summary>
		public SystemProfileHelper.ProfileInfo GetProfileInfo(int index)
		{
			return SystemProfileHelper.GetProfileInfo(index);
		}

		public SystemProfileHelper.ProfileInfo GetProfileInfo(String name)
		{
			return SystemProfileHelper.GetProfileInfo(name);
		}

		/// <summary>
		/// This is the count cached on entry, so it does not change while the form is open.
		/// </summary>
		public int NumProfiles
		{
			get {return _numProfiles;}
		}

		public String SelectedProfile
		{
			set {_selectedProfile = value;}
			get {return _selectedProfile;}
		}

		public int TransferRateToDLS
		{
			set {_transferRateToDLS = value;}
			get {return _transferRateToDLS;}
		}

		#endregion  IFormSystemProfileSetupController members
	}
}
