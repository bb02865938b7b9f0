using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// User mode settings: named switches (UM_...) whose value depends on the kiosk's current user mode.
	/// Runtime values (configuration):
	///   UserModeRuntime\Settings              "Current User Mode" = name of the current mode
	///   UserModeRuntime\Settings\&lt;mode&gt;       &lt;setting&gt; = True/False, the value in that mode
	///   UserModeRuntime\Settings\Modeless     &lt;setting&gt; = True/False, the value in every mode
	///   UserModeRuntime\Settings\Hidden       &lt;setting&gt; = True/False, a setting hidden from the user mode screen, with its value
	///   UserModeRuntime\Settings\Locked       &lt;setting&gt; = True, a setting the user mode screen may not change
	/// Definitions (for the user mode screen):
	///   UserModeDefinitions\Modes\&lt;mode&gt;             DatabaseKey
	///   UserModeDefinitions\Categories\&lt;category&gt;    DatabaseKey
	///   UserModeDefinitions\Settings\&lt;setting&gt;       Category, DatabaseKey
	/// </summary>
	public static class UserModeSettings
	{
		private const string RuntimeKey = @"UserModeRuntime\Settings";
		private const string CurrentModeValue = "Current User Mode";
		private const string ModelessKey = RuntimeKey + @"\Modeless";
		private const string HiddenKey = RuntimeKey + @"\Hidden";
		private const string LockedKey = RuntimeKey + @"\Locked";
		private const string ModesKey = @"UserModeDefinitions\Modes";
		private const string CategoriesKey = @"UserModeDefinitions\Categories";
		private const string SettingsKey = @"UserModeDefinitions\Settings";
		private const string DatabaseKeyValue = "DatabaseKey";
		private const string CategoryValue = "Category";

		/// <summary>
		/// True when the setting is on in the current user mode.
		/// </summary>
		public static bool IsEnabled(string setting)
		{
			return new UserModeSetting(setting).IsEnabled(Setup.GetCurrentUserMode());
		}

		/// <summary>
		/// One user mode setting.
		/// </summary>
		public class UserModeSetting
		{
			private readonly string mName;

			public UserModeSetting(string name)
			{
				mName = name;
			}

			public string Name
			{
				get { return mName; }
			}

			public string DatabaseKey
			{
				get { return Cfg.GetString(SettingsKey + "\\" + mName, DatabaseKeyValue, mName); }
			}

			public string Category
			{
				get { return Cfg.GetString(SettingsKey + "\\" + mName, CategoryValue, ""); }
			}

			/// <summary>
			/// Not shown in the user mode screen.
			/// </summary>
			public bool Hidden
			{
				get { return Cfg.ValueExists(HiddenKey, mName); }
			}

			public bool Locked
			{
				get { return Cfg.GetBool(LockedKey, mName, false); }
			}

			/// <summary>
			/// The text the user mode screen shows for the setting.
			/// </summary>
			public string Text { get; set; }

			public override string ToString()
			{
				return Text ?? mName;
			}

			/// <summary>
			/// The value in the given user mode (in the current one when no such mode is defined).
			/// Hidden and modeless values hold in every mode.
			/// </summary>
			public bool IsEnabled(string mode)
			{
				if (Cfg.ValueExists(HiddenKey, mName))
				{
					return Cfg.GetBool(HiddenKey, mName, false);
				}
				if (Cfg.ValueExists(ModelessKey, mName))
				{
					return Cfg.GetBool(ModelessKey, mName, false);
				}
				if (string.IsNullOrEmpty(mode) || !Cfg.KeyExists(RuntimeKey + "\\" + mode))
				{
					mode = Setup.GetCurrentUserMode();
				}
				return Cfg.GetBool(RuntimeKey + "\\" + mode, mName, false);
			}

			/// <summary>
			/// Sets the value in the given user mode (hidden and modeless values in every mode).
			/// </summary>
			public bool SetEnabled(string mode, bool enabled)
			{
				if (Cfg.ValueExists(HiddenKey, mName))
				{
					return Cfg.SetBool(HiddenKey, mName, enabled);
				}
				if (Cfg.ValueExists(ModelessKey, mName))
				{
					return Cfg.SetBool(ModelessKey, mName, enabled);
				}
				return Cfg.SetBool(RuntimeKey + "\\" + mode, mName, enabled);
			}
		}

		/// <summary>
		/// A user mode, as the user mode screen shows it.
		/// </summary>
		public class UserModeDefinition
		{
			public UserModeDefinition(string name)
			{
				Name = name;
				DatabaseKey = Cfg.GetString(ModesKey + "\\" + name, DatabaseKeyValue, name);
			}

			public string Name { get; private set; }
			public string DatabaseKey { get; private set; }
			public string Text { get; set; }

			/// <summary>
			/// Makes this the kiosk's current user mode.
			/// </summary>
			public bool SaveAsCurrentUserMode()
			{
				return Setup.ChangeCurrentUserMode(Name);
			}

			public override string ToString()
			{
				return Text ?? Name;
			}
		}

		/// <summary>
		/// A category of user mode settings, as the user mode screen shows it.
		/// </summary>
		public class UserModeCategory
		{
			public UserModeCategory(string name)
			{
				Name = name;
				DatabaseKey = string.IsNullOrEmpty(name) ? "" : Cfg.GetString(CategoriesKey + "\\" + name, DatabaseKeyValue, name);
			}

			public string Name { get; private set; }
			public string DatabaseKey { get; private set; }
			public string Text { get; set; }

			public override string ToString()
			{
				return Text ?? Name;
			}
		}

		/// <summary>
		/// Reading and changing the definitions and values (setup screens, enabler installation).
		/// </summary>
		public static class Setup
		{
			public static string GetCurrentUserMode()
			{
				return Cfg.GetString(RuntimeKey, CurrentModeValue, "");
			}

			public static bool ChangeCurrentUserMode(string mode)
			{
				return Cfg.SetString(RuntimeKey, CurrentModeValue, mode);
			}

			public static UserModeDefinition[] GetUserModes()
			{
				List<UserModeDefinition> modes = new List<UserModeDefinition>();
				foreach (string name in Cfg.GetSubKeyNames(ModesKey))
				{
					modes.Add(new UserModeDefinition(name));
				}
				return modes.ToArray();
			}

			public static UserModeCategory[] GetUserModeCategories()
			{
				List<UserModeCategory> categories = new List<UserModeCategory>();
				foreach (string name in Cfg.GetSubKeyNames(CategoriesKey))
				{
					categories.Add(new UserModeCategory(name));
				}
				return categories.ToArray();
			}

			public static UserModeCategory GetCategory(string category)
			{
				return new UserModeCategory(category);
			}

			/// <summary>
			/// The settings of a category, hidden ones included.
			/// </summary>
			public static UserModeSetting[] GetUserModeSettings(string category)
			{
				List<UserModeSetting> settings = new List<UserModeSetting>();
				foreach (string name in Cfg.GetSubKeyNames(SettingsKey))
				{
					UserModeSetting setting = new UserModeSetting(name);
					if (setting.Category == category)
					{
						settings.Add(setting);
					}
				}
				return settings.ToArray();
			}

			public static void SetEnabled(string setting, string mode, bool enabled)
			{
				new UserModeSetting(setting).SetEnabled(mode, enabled);
			}

			public static void SetMode(string setting, string mode, bool enabled)
			{
				SetEnabled(setting, mode, enabled);
			}

			/// <summary>
			/// Hides a setting from the user mode screen, keeping its current value, or shows it again.
			/// </summary>
			public static void SetHidden(string setting, bool hidden)
			{
				if (hidden)
				{
					if (!Cfg.ValueExists(HiddenKey, setting))
					{
						Cfg.SetBool(HiddenKey, setting, UserModeSettings.IsEnabled(setting));
					}
				}
				else if (Cfg.ValueExists(HiddenKey, setting))
				{
					Cfg.DeleteValue(HiddenKey, setting);
				}
			}

			public static void SetLocked(string setting, bool locked)
			{
				Cfg.SetBool(LockedKey, setting, locked);
			}
		}
	}
}
