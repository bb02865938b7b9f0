/*
 * Loads and saves the per-device sharing flags for the sharing setup form. The Settings getter
 * reads the comma-separated device list from config. It keeps devices that SharedDeviceTable marks
 * local, whose destination allows multi-head sharing, and whose configured conditions pass, and
 * reports each one's shared flag. The setter writes each flag back, also for that device's
 * configured aliases. Both cache the array in _settings, and SaveWarning chooses its message from
 * it, so SaveWarning reflects the last get or set.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for ControllerSharing.
	/// </summary>
	public class ControllerSharing : SetupKioskFormController,
		FormSetupSharing.IController
    {
		private const string SharingConfigSet = "DestinationControl\\Sharing";
		private const string DeviceListTag="DeviceList";
		private const string AliasesTag="Aliases";

		private LoggingHelper _logger;

		/// <summary>
		/// Last array read or written through Settings. SaveWarning uses it to detect an empty
		/// device list.
		/// </summary>
		private FormSetupSharing.DeviceShareability[] _settings;

		public ControllerSharing(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("ControllerSharing");
		}

		//
		// interface IFormController
		//

		public virtual void EnteringForm()
		{
		}

		//
		// interface IFormSetupSharing.IController
		//

		public FormSetupSharing.DeviceShareability[] Settings
		{
			get
			{
				// With no DeviceList entry, the empty default splits into one empty name, which
				// goes through the same checks.
				string value = Cfg.GetString(SharingConfigSet, DeviceListTag, "");
				string[] devices = value.Split(new char[]{','});

				ArrayList dresults = new ArrayList();

				// A fresh table is opened for each call and disposed after the loop.
				SharedDeviceTable sdt = new SharedDeviceTable();

				for (int i=0; i<devices.Length; i++)
				{
					if (sdt[devices[i]].IsLocal)
					{				
						string a = DestinationMgr.Mgr.GetPropertyForDestination(devices[i],eDestinationProperty.AllowsMultiheadSharingMode.ToString());
						// A missing property counts as allowed. Any value other than "true" or
						// "false" (case-insensitive) makes bool.Parse throw.
						if (a==null || bool.Parse(a))
						{
							bool show = DeviceHelper.EvaluateConditions(ConfigUtil.MakePath(new string[]{SharingConfigSet, "Conditions"}), devices[i]);

							if (show)
							{
								FormSetupSharing.DeviceShareability dr = new FormSetupSharing.DeviceShareability();
								dr.Name = devices[i];
								dr.Shared = sdt[dr.Name].IsShared;

								dresults.Add(dr);
							}
						}
					}
				}

				sdt.Dispose();

				FormSetupSharing.DeviceShareability[] results = (FormSetupSharing.DeviceShareability[])dresults.ToArray(typeof(FormSetupSharing.DeviceShareability));

				_settings = results;
				return results;
			}
			set
			{
				SharedDeviceTable sdt = new SharedDeviceTable();

				for (int i=0; i<value.Length; i++)
				{
					// Each alias gets the same shared flag as the named device, so they stay in
					// step.
					sdt[value[i].Name].IsShared = value[i].Shared;

					// Then we have to take into account any aliases we have and set them specially.
					string[] aliases = Aliases(value[i].Name);

					if (aliases != null)
					{
						for (int j=0; j<aliases.Length; j++)
						{
							sdt[aliases[j]].IsShared = value[i].Shared;
						}				
					}
				}
				sdt.Dispose();

				_settings = value;
			}
		}

		public string SaveWarning
		{
			get
			{
				string result = null;
				// Returns a text resource key: no devices to share, then become-host for a
				// non-host without the routing form enabled, else resync satellites.
				if (_settings == null || _settings.Length == 0)
				{
					result = "FormSetupSharing.NoDevicesToShare";
				}
				else if (!MultiheadHelper.IsHost &&
					!UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"))
				{
					result = "FormSetupSharing.BecomeHost";
				}
				else
				{
					result = "FormSetupSharing.ResyncSatellites";
				}

				return result;
			}
		}

		//
		// Data access
		//

		private string[] Aliases(string name)
		{
			// Same lookup as in the routing controller, but under the Sharing section: a
			// comma-separated list, or null when absent.
			string value = Cfg.GetString(
				ConfigUtil.MakePath(new string[]{SharingConfigSet, AliasesTag}), 
				name, 
				null);

			if (value == null)
			{
				return null;
			}

			return value.Split(new char[] {','});
		}
	}
}
