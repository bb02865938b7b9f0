/*
 * Drives the multi-head routing form that decides which slot fulfils each device. EnteringForm
 * filters the slot list passed in State down to the DPS and host slots, or uses both if none was
 * passed. The fulfiller properties then ask MultiHeadSettingHelper for the potential, default and
 * current routing tables for those slots. Writing SelectedFulfillers copies each table's value to
 * that key's configured aliases, then either commits the tables through the helper or, when the
 * NoCommit flag is set, keeps them in State. EnteringForm must run first, because it sets _mhsh
 * and _remoteSlots, which the other members use.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for ControllerResolveAmbiguities.
	/// </summary>
    //
	// Digital Minilabs in the same group may define routing rules that cause this
	// to be shown.  Otherwise, this form won't get shown.
	//
	public class ControllerResolveAmbiguities : SetupKioskFormController, 
		FormResolveAmbiguities.IController
    {
		/// <summary>
		/// Joined with AliasesTag in Aliases to form the config section that maps a device name to
		/// its alias list.
		/// </summary>
		private const string RoutingConfigSet = "DestinationControl\\Routing";
		private const string AliasesTag="Aliases";


		private LoggingHelper _logger;
		private MultiHeadSettingHelper _mhsh;
		/// <summary>
		/// Set only in EnteringForm and passed to the routing-table queries, so it is null before
		/// the form is entered.
		/// </summary>
		private int[] _remoteSlots;

		public ControllerResolveAmbiguities(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("ControllerResolveAmbiguities");
		}

		//
		// interface IFormController
		//

		public virtual void EnteringForm()
		{
			_mhsh = MultiHeadSettingHelper.Instance;

			// Slots other than the DPS and host slots are dropped: {DPSSlot, 5, HostSlot} becomes
			// {DPSSlot, HostSlot} when 5 is neither, and the result is empty if nothing matches.
			if (State.Contains("FormResolveAmbiguities.Slots"))
			{
				int[] slots = (int[])State["FormResolveAmbiguities.Slots"];

				ArrayList alslots = new ArrayList();

				for (int i=0; i<slots.Length; i++)
				{
					if (slots[i] == MultiheadHelper.DPSSlot ||
						slots[i] == MultiheadHelper.HostSlot)
					{
						alslots.Add(slots[i]);
					}
				}

				// ToArray with typeof(int) gives a typed int[] and not an object[], so the cast
				// holds.
				_remoteSlots = (int[])alslots.ToArray(typeof(int));
			}
			else
			{
				_remoteSlots = new int[]{(int)MultiheadHelper.DPSSlot, (int)MultiheadHelper.HostSlot};
			}
		}

		public virtual ViewChange ShouldShowForm()
		{
			// This controller always keeps the current view.
			ViewChange result = ViewChange.StayAtCurrentView;

			return result;
		}

		public override void HandleAction()
		{
			// Removing NoCommit and Slots first means the next entry falls back to both remote
			// slots and commits on save.
			ClearMyStateVars();
			base.HandleAction ();
		}
		
		//
		// interface FormResolveAmbiguities.IController
		//

		public int SlotNumber
		{
			get
			{
				int slotnum = 0;
				// A slot number waiting in State from the setup form wins over the stored value,
				// so comparisons see the pending choice.
				if (State.Contains("FormMultiHeadSetupV2.SlotNumber"))
				{
					slotnum = (int)State["FormMultiHeadSetupV2.SlotNumber"];
				}
				else
				{
					slotnum = (int)_mhsh.getSlotNumberValue();
				}
				return slotnum;
			}
		}

		public Hashtable[] PossibleFulfillers
		{
			get
			{
				return _mhsh.GetPotentialRoutingTable(_remoteSlots);
			}
		}

		public Hashtable[] DefaultFulfillers
		{
			get
			{
				return _mhsh.GetDefaultRoutingTable(_remoteSlots);
			}
		}


		public Hashtable[] SelectedFulfillers
		{
			get
			{
				Hashtable[] results = null;

				// Order of precedence: a selection already parked in State, then a copy of the
				// defaults if a setting changed, else the live routing table.
				if (State.Contains("FormResolveAmbiguities.SelectedFulfillers"))
				{
					_logger.LogInfo("Using SelectedFulfillers from State");
					results = (Hashtable[])State["FormResolveAmbiguities.SelectedFulfillers"];
				}
				else if (State.Contains("FormMultiHeadSetupV2.SettingChanged"))
				{
					_logger.LogInfo("SettingChanged, using DefaultFulfillers");

					Hashtable[] def = DefaultFulfillers;
					// Array Clone is shallow, so the loop clones each table so that edits do not
					// reach the helper's defaults. It starts at index 1, so element 0 is still the
					// same Hashtable object as def[0].
					results = (Hashtable[])def.Clone();
					for (int i=1; i<results.Length; i++)
					{
						if (def[i] != null)
						{
							results[i] = (Hashtable)def[i].Clone();
						}
					}
				}
				else
				{
					_logger.LogInfo("Using CurrentRoutingTable");
					results = _mhsh.GetCurrentRoutingTable();
				}

				return results;
			}
			set
			{
				// Changes the caller's tables in place. The keys are copied to an array first
				// because adding alias keys while enumerating Keys would throw. For key "X" with
				// aliases "A,B", table["A"] and table["B"] get table["X"]'s value. Alias keys
				// added here are not expanded again.
				for (int i=0; i<value.Length; i++)
				{
					Hashtable table = value[i];

					// Add in any aliases that exist for this device type.
					if (table != null && table.Keys != null && 0 < table.Keys.Count)
					{
						string[] ss = new string[table.Keys.Count];
						table.Keys.CopyTo(ss, 0);

						for (int j=0; j<ss.Length; j++)
						{
							string[] aliases = Aliases(ss[j]);

							if (aliases != null)
							{
								for (int k=0; k<aliases.Length; k++)
								{
									table[aliases[k]] = table[ss[j]];
								}
							}
						}
					}
				}

				// With NoCommit present, nothing is written to the routing configuration; the
				// selection waits in State for the SelectedFulfillers getter to return later.
				if (!State.Contains("FormResolveAmbiguities.NoCommit"))
				{
					_mhsh.SetRoutingTable(value);
				}
				else
				{
					State["FormResolveAmbiguities.SelectedFulfillers"] = value;
				}
			}
		}

		public bool NeedToReboot
		{
			get
			{
				// True exactly when the setter commits, so a reboot is only asked for after a real
				// write.
				return !State.Contains("FormResolveAmbiguities.NoCommit");
			}
		}

		//
		// IViewController overrides
		//

		public override bool HandleStartOver()
		{
			Reset();

			return base.HandleStartOver();
		}

        public void Reset()
        {
			// Puts back the slot number and group code saved before setup started, writing through
			// the helper only when the value differs.
			if (State.Contains("FormMultiHeadSetupV2.OldSlotNumber"))
			{
				int oslotnum = (int)State["FormMultiHeadSetupV2.OldSlotNumber"];

				// SlotNumber may still return the pending State value, so the check compares
				// pending with old. The pending key is removed only below.
				if (SlotNumber != oslotnum)
				{
					_mhsh.setSlotNumberValue((uint)oslotnum);
				}
			}
			if (State.Contains("FormMultiHeadSetupV2.OldGroupCode"))
			{
				string ogroupCode = (string)State["FormMultiHeadSetupV2.OldGroupCode"];

				if (_mhsh.ClusterKey != ogroupCode)
				{
					_mhsh.ClusterKey = ogroupCode;
				}
			}
			ClearMyStateVars();

			State.Remove("FormMultiHeadSetupV2.SlotNumber");
			State.Remove("FormMultiHeadSetupV2.GroupCode");
			State.Remove("FormMultiHeadSetupV2.Hosting");
			State.Remove("FormMultiHeadSetupV2.SettingChanged");
			State.Remove("FormResolveAmbiguities.SelectedFulfillers");
        }

		private void ClearMyStateVars()
		{
			State.Remove("FormResolveAmbiguities.NoCommit");
			State.Remove("FormResolveAmbiguities.Slots");
		}

		private string[] Aliases(string name)
		{
			// Reads the routing aliases for one device as a comma-separated list, or null if there
			// is no entry. Split does not trim, so "A, B" yields "A" and " B".
			string value = Cfg.GetString(
				ConfigUtil.MakePath(new string[]{RoutingConfigSet, AliasesTag}), 
				name, 
				null);

			if (value == null)
			{
				return null;
			}

			return value.Split(new char[] {','});
		}
    }
} // namespace
