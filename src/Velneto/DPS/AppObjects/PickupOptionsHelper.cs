using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The order station's pickup options (service levels): an order's priority is one of DPSPriority; each has its
	/// display text under FormOrderSettings.NAME in the text database (the order settings' service level options). The options of an input source (PickupOptions\SOURCE:
	/// NAME Enabled, Selected) are edited here and kept until SaveAllSettings; RestoreCurrentSettings drops the edits.
	/// </summary>
	public class PickupOptionsHelper
	{
		private const string Settings = "PickupOptions";
		private const string TextKeyPrefix = "FormOrderSettings.";

		private readonly string _key;
		private readonly List<DPSPriority> _options = new List<DPSPriority>();
		private static Dictionary<DPSPriority, string> _names;
		private Dictionary<DPSPriority, bool> _enabled;
		private string _selected;

		public PickupOptionsHelper() : this(InputSource.InputSourceNone)
		{
		}

		/// <summary>The pickup options of orders from that input source.</summary>
		public PickupOptionsHelper(InputSource source)
		{
			_key = Settings + "\\" + source;
			foreach (DPSPriority priority in Names.Keys)
				if (priority != DPSPriority.PriorityNone)
					_options.Add(priority);
			RestoreCurrentSettings();
		}

		/// <summary>The display text of an order's priority (a DPSPriority value), as the order lists show it; none for an order without one.</summary>
		public string GetPriorityString(int priority)
		{
			if (!Enum.IsDefined(typeof(DPSPriority), priority))
				return "";
			return MediaSupport.Instance.GetTextString(TextKeyPrefix + Names[(DPSPriority)priority]);
		}

		/// <summary>Each priority by the first name declared for it (later names are other spellings of it).</summary>
		private static Dictionary<DPSPriority, string> Names
		{
			get
			{
				if (_names == null)
				{
					Dictionary<DPSPriority, string> names = new Dictionary<DPSPriority, string>();
					foreach (System.Reflection.FieldInfo declared in typeof(DPSPriority).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
					{
						DPSPriority priority = (DPSPriority)declared.GetValue(null);
						if (!names.ContainsKey(priority))
							names.Add(priority, declared.Name);
					}
					_names = names;
				}
				return _names;
			}
		}

		public int NumberOfOptions
		{
			get { return _options.Count; }
		}

		/// <summary>The name of an option (its DPSPriority name).</summary>
		public string Name(int index)
		{
			return Names[_options[index]];
		}

		/// <summary>The text key of an option.</summary>
		public string UIDatabaseKey(int index)
		{
			return TextKeyPrefix + Names[_options[index]];
		}

		/// <summary>The priority (DPSPriority value) of an option.</summary>
		public int Priority(int index)
		{
			return (int)_options[index];
		}

		/// <summary>The option may be offered at this station (PickupOptions NAME Selectable).</summary>
		public bool IsSelectable(int index)
		{
			return Cfg.GetBool(Settings, Name(index) + "Selectable", true);
		}

		public bool IsEnabled(int index)
		{
			return _enabled[_options[index]];
		}

		public void SetEnabled(int index, bool enabled)
		{
			_enabled[_options[index]] = enabled;
		}

		/// <summary>The name of the priority chosen for the orders (the first enabled option when none is).</summary>
		public string SelectedPriorityName
		{
			get
			{
				foreach (DPSPriority priority in _options)
					if (Names[priority] == _selected && _enabled[priority])
						return _selected;
				foreach (DPSPriority priority in _options)
					if (_enabled[priority])
						return Names[priority];
				return "";
			}
			set
			{
				DPSPriority priority;
				_selected = Enum.TryParse(value, out priority) && Names.ContainsKey(priority) ? Names[priority] : value;
			}
		}

		/// <summary>The priority chosen for the orders (a DPSPriority value; PriorityNone when no option is enabled).</summary>
		public int SelectedPriority
		{
			get
			{
				string name = SelectedPriorityName;
				return name.Length == 0 ? (int)DPSPriority.PriorityNone : (int)Enum.Parse(typeof(DPSPriority), name);
			}
			set { _selected = Enum.IsDefined(typeof(DPSPriority), value) ? Names[(DPSPriority)value] : ""; }
		}

		/// <summary>The text key of the chosen priority.</summary>
		public string SelectedUIName
		{
			get
			{
				string name = SelectedPriorityName;
				return name.Length == 0 ? "" : TextKeyPrefix + name;
			}
		}

		/// <summary>Writes the options' enabled states and the chosen priority.</summary>
		public void SaveAllSettings()
		{
			foreach (DPSPriority priority in _options)
				Cfg.SetBool(_key, Names[priority] + "Enabled", _enabled[priority]);
			Cfg.SetString(_key, "Selected", SelectedPriorityName);
		}

		/// <summary>Drops the edits: the saved settings again.</summary>
		public void RestoreCurrentSettings()
		{
			_enabled = new Dictionary<DPSPriority, bool>();
			foreach (DPSPriority priority in _options)
				_enabled[priority] = Cfg.GetBool(_key, Names[priority] + "Enabled", true);
			_selected = Cfg.GetString(_key, "Selected", "");
		}
	}
}
