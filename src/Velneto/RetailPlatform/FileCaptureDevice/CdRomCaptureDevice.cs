/*
 * Finds CD-ROM drives, optionally limited to those whose device enumerator is on a configured
 * list, and reports the media type and format for an import. Configuration is read at init.
 * GetDeviceDrives then rebuilds a map from drive letter to enumerator using the device installer
 * and filters the logical drives through it into InputDrives. GetMediaFormat picks a configured
 * format string: generic by default, photo CD when the first source file ends in .pcd, and picture
 * CD when the current drive has a PICTURES folder and an INFO.CD file, with the last check
 * winning.
 */
using System;
using System.Collections;
using System.IO;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using DEVICEINSTALLCTRLLib;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
	/// <summary>
	/// This device determines what CD-ROM drives have media in them and starts
	/// the import process when a specific file types in enumerated.
	/// </summary>
	public class CdRomCaptureDevice : FileCaptureDevice, IRemovableMedia
	{
		/// <summary>
		/// Comma-separated list of allowed enumerator names; an absent or empty value turns the
		/// filter off.
		/// </summary>
		private const string ENUMERATORS = "ValidEnumerators" ;
		private const string FOLDER_NAMES = "FileFolderNames" ;

		private const string INPUT_MEDIA_TYPE = "MediaTypeKey";
		private const string GENERIC_CD_FORMAT = "GenericCD_MediaFormatKey";
		private const string PICTURE_CD_FORMAT = "PictureCD_MediaFormatKey";
		private const string PHOTO_CD_FORMAT = "PhotoCD_MediaFormatKey";

		private const int DriveType_CDRom = 5;

		/// <summary>
		/// Lowercased allowed enumerators; while null, every CD-ROM drive is accepted.
		/// </summary>
		private string[] _validEnumerators = null;
		/// <summary>
		/// Maps lowercase drive letter to lowercase enumerator name, rebuilt on each refresh; stays
		/// null while no filter is configured.
		/// </summary>
		private Hashtable _driveEnumerators = null;

		private string _inputMediaType = null;
		private string _inputMediaFormat = GENERIC_CD_FORMAT;

		public CdRomCaptureDevice() : base()
		{
			_dClassGuid = "{4D36E965-E325-11CE-BFC1-08002BE10318}";
			_dClassName = "CdRom";
		}


		protected override bool DoInitDevice()
		{
			LoadConfigurationData();

			//Call base class
			if (base.DoInitDevice() == false)
			{
				//Base class Init Failed, Exit
				return false;
			}

			// Runs only after base initialization succeeded, sending each device info string as
			// its own init event.
			foreach (string s in _deviceInfo)
			{
				SendInitDataEvent(s);
			}

			return true;
		}

		protected override void GetDeviceDrives()
		{
			RefreshDriveEnumerators();

			string driveList = null;

			foreach(string s in Directory.GetLogicalDrives())
			{
				int driveType = GetDriveType(s);
				if ((DriveType_CDRom == driveType) && (IsEnueratorValid(s)))
				{
					// Keeps only the letter, so drives D:\ and F:\ give "D;F;".
					driveList += s[0].ToString();
					driveList += ";";
				}
			}

			// When no drive matches, InputDrives keeps whatever value it had before.
			if (driveList != null)
			{
				InputDrives = driveList;
			}
		}

		public override string GetMediaType()
		{
			return _inputMediaType;
		}

		protected override string GetMediaFormat(char driveLetter)
		{
			// Starts from the generic format so that a disc matching neither check below still
			// gets a value.
			_inputMediaFormat = Cfg.GetString(PrivateConfigurationKey, GENERIC_CD_FORMAT);

			// Sort out various MediaFormat values
			try
			{
				if ((null != _groupContext.SourceList) &&
					(1 <= _groupContext.SourceList.Count))
				{
					string tempFileName = ((ISource)_groupContext.SourceList[0]).OriginalFileName;

					if (true == tempFileName.ToLower().EndsWith(".pcd"))
					{
						_inputMediaFormat = Cfg.GetString(PrivateConfigurationKey, PHOTO_CD_FORMAT);
					}
				}
			}
			catch(Exception e)
			{
				_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus,
					"Error checking for photoCD, file list may be empty: " + e.ToString());
			}

			// Runs after the photo CD check, so a disc with PICTURES and INFO.CD reports picture
			// CD even when its first file is .pcd.
			try
			{
				string pictureFolder  = CurrentDrive + ":\\PICTURES";
				string infoFile = CurrentDrive + ":\\INFO.CD";
				if ((Directory.Exists(pictureFolder)) && (File.Exists(infoFile)))
				{
					_inputMediaFormat = Cfg.GetString(PrivateConfigurationKey, PICTURE_CD_FORMAT);
				}
			}
			catch(Exception e)
			{
				_eventLogger.LogEvent(EventSeverity.Error,
					EventCategory.DeviceStatus, "Error checking for pictureCD: " + e.ToString());
			}

			return _inputMediaFormat;
		}

		#region IRemovableMedia Members
		public bool CheckForInputMedia()
		{
			return checkForInputMedia();
		}
		#endregion

		protected void LoadConfigurationData()
		{
			if (PrivateConfigurationKey != null)
			{
				FileFolders = Cfg.GetString(PrivateConfigurationKey,FOLDER_NAMES);
				_inputMediaType = Cfg.GetString(PrivateConfigurationKey, INPUT_MEDIA_TYPE);

				string validEnums = Cfg.GetString(PrivateConfigurationKey, ENUMERATORS, null);
				// Leaves _validEnumerators null when the setting is missing or empty, which makes
				// IsEnueratorValid accept every drive.
				if ((validEnums != null) && (validEnums != ""))
				{
					validEnums = validEnums.ToLower();
					_validEnumerators = validEnums.Split(new char[]{','});
				}
			}
		}

		protected void RefreshDriveEnumerators()
		{
			if (_validEnumerators == null)
			{
				return;
			}

			DeviceInstallClass d = new DeviceInstallClass();
			DeviceInfoSet dInfoSet =  d.CreateInterfaceDeviceInfoSet("{53F56308-B6BF-11D0-94F2-00A0C91EFB8B}", "", true);

			_driveEnumerators = new Hashtable();

			for (Int32 i = 0; i < dInfoSet.Size; ++i)
			{
				DeviceInfo dInfo = dInfoSet.GetDevice(i);
				try
				{
                    object[] driveLetters = (object[])dInfo.DriveLetters;
					// 22 = enumerator name registry property
					var enumeratorId = (string)dInfo.GetDeviceRegistryProperty(22);

					if (null != driveLetters)
					{
						foreach(string d2 in driveLetters)
						{
							// Trailing NUL characters are removed so the name can match configured
							// entries.
							string tmp = enumeratorId.TrimEnd(new char[]{'\0'});
							// A letter already in the map makes Add throw; the catch logs it and
							// skips that device's remaining letters.
							_driveEnumerators.Add(d2.ToLower(), tmp.ToLower());
						}
					}
				}
				catch(Exception e)
				{
					_eventLogger.LogEvent(EventSeverity.Error,
						EventCategory.DeviceStatus,
						"error retrieving drive letters or enumerator: " + e.ToString());
				}
			}
		}

		/// <summary>
		/// When a filter is set, RefreshDriveEnumerators must have run first, as GetDeviceDrives
		/// ensures.
		/// </summary>
		protected bool IsEnueratorValid(string drive)
		{
			if (_validEnumerators == null)
			{
				return true;
			}

			bool validDrive = false;
			string mediaDrive = drive.Substring(0, 1).ToLower();

			if (_driveEnumerators.Contains(mediaDrive))
			{
				var enumerator = (string)_driveEnumerators[mediaDrive];

				// With the setting "Abc,Def", a drive mapped to "abc" passes and one mapped to
				// "xyz" does not.
				if (Array.IndexOf<string>(_validEnumerators, enumerator) >= 0)
				{
					validDrive = true;
				}
			}
			else
			{
				// A drive for which the device installer reported no enumerator is accepted rather
				// than filtered out.
				validDrive = true;
			}

			return validDrive;
		}
    }
}
