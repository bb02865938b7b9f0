/*
 * Keeps the application's language choices in configuration through Cfg and exposes them as static
 * properties. Primary through Quadranary read and write named values under the
 * Localization\Language key. Current holds a LanguageDefinition built from that language's subkey
 * under Languages, and that definition drives RightToLeft, MultimediaFolder, DatabaseKey and
 * CurrentCultureCode. Changing Current or MetricsDisplay raises the static Changed event with a
 * null sender and null arguments. Available builds a definition for each configured language,
 * keeps the enabled ones that have a database key, and sorts them by display order and then by
 * database key.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Contains configuration settings for language. The primary, secondary
	/// and metric display options.
	/// </summary>
	public class Languages
	{
		private const string LocalizationSettingsKey = "Localization";
		private const string LanguageSettingsKey = "Localization\\Language";
		private const string LanguageConfigKey = "Languages";

		private const string PrimaryLanguageValue = "Primary Language";
		private const string SecondaryLanguageValue = "Secondary Language";
		private const string TertiaryLanguageValue = "Tertiary Language";
		private const string QuadranaryLanguageValue = "Quadranary Language";
		private const string MetricsDisplayValue = "Metrics Display";

		private const string DefaultPrimaryLanguage = "English - US";
		private const string DefaultPrimaryLanguageDatabaseKey = "English - US";
		private const string DefaultMultimediaFolder = "English_US";
		private const string DefaultSecondaryLanguage = "ICE_LANGUAGE_NONE";
		public const string LanguageNoneValue = "ICE_LANGUAGE_NONE";
		private const bool DefaultMetricsDisplay = false;

		private const string DefaultCultureCode = "en-US";

		/// <summary>
		/// This is null only until the static constructor or the Current getter creates a
		/// definition, and the fallback branches in the properties below cover that case.
		/// </summary>
		private static LanguageDefinition _current = null;

		static Languages()
		{
			// The first assignment finds _current null and builds the definition from Primary.
			// Subscribing to Changed runs this constructor first, so no handler exists yet to be
			// called here.
			Current = Primary;
		}

		public static string Primary
		{
			get { return Cfg.GetString(LanguageSettingsKey, PrimaryLanguageValue, DefaultPrimaryLanguageDatabaseKey); }
			set { Cfg.SetString(LanguageSettingsKey, PrimaryLanguageValue, value); }
		}
		public static string Secondary
		{
            // Secondary, Tertiary and Quadranary all fall back to the none value when no value is
            // stored.
            get { return Cfg.GetString(LanguageSettingsKey, SecondaryLanguageValue, DefaultSecondaryLanguage); }
			set { Cfg.SetString(LanguageSettingsKey, SecondaryLanguageValue, value); }
		}
		public static string Tertiary
		{
            get { return Cfg.GetString(LanguageSettingsKey, TertiaryLanguageValue, DefaultSecondaryLanguage); }
			set { Cfg.SetString(LanguageSettingsKey, TertiaryLanguageValue, value); }
		}
		public static string Quadranary
		{
            get { return Cfg.GetString(LanguageSettingsKey, QuadranaryLanguageValue, DefaultSecondaryLanguage); }
			set { Cfg.SetString(LanguageSettingsKey, QuadranaryLanguageValue, value); }
		}

		public static string Current
		{
			get
            {
                if (_current == null)
                {
                    _current = new LanguageDefinition(Primary);
                }
                
                return _current.LanguageID;
            }
			set
			{
                // Assigning the language that is already current does nothing and raises no event.
                // Any other value builds a new definition from its config subkey and then fires
                // Changed.
                if ((_current != null) && _current.LanguageID.Equals(value))
					return;

                _current = new LanguageDefinition(value);

                // fire event
                if (Changed != null)
                    Changed(null, null);
			}
		}

        public static bool RightToLeft
        {
            get
            {
                if (_current == null)
                    return false;
                else
                    return _current.RightToLeft;
            }
        }

        public static string MultimediaFolder
        {
            get
            {
                if (_current == null)
                    return DefaultMultimediaFolder;
                else
                    return _current.MultimediaFolder;
            }
        }

		public static string DatabaseKey
		{
			get
			{
				if (_current == null)
					return DefaultPrimaryLanguage;
				else
					return _current.DatabaseKey;
			}
		}

		public static bool MetricsDisplay
		{
			get {return Cfg.GetBool(LocalizationSettingsKey, MetricsDisplayValue, DefaultMetricsDisplay);}
			set
			{
				// Only a real change is written and announced, so assigning the stored value again
				// raises nothing.
				if(MetricsDisplay != value)
				{
					Cfg.SetBool(LocalizationSettingsKey, MetricsDisplayValue, value);

					// fire event- metrics may effect different formatting/strings
					if (Changed != null)
						Changed(null, null);
				}
			}
		}

        public static string CurrentCultureCode
        {
            get
            {
                string code = DefaultCultureCode;
                if (_current != null)
                    code = _current.CultureCode;
                return code;
            }
        }

		public static event System.EventHandler Changed;

		public static LanguageDefinition[] Available
		{
			get
			{
				// Every subkey name under Languages is a candidate, and definitions that are
				// disabled or have no database key are dropped.
				string[] languages = Cfg.GetSubKeyNames(LanguageConfigKey);
				ArrayList list = new ArrayList();
				foreach (string lang in languages)
				{
					LanguageDefinition ld = new LanguageDefinition(lang);
					if (ld.Enabled && (ld.DatabaseKey != null))
						list.Add(ld);
				}
				// Sort uses LanguageDefinition.CompareTo: DisplayOrder 1 comes before DisplayOrder
				// 2, and equal orders fall back to comparing the database keys as strings.
				list.Sort();

				LanguageDefinition[] definitions = new LanguageDefinition[list.Count];
				list.CopyTo(definitions);
				return definitions;
			}
		}

		/// <summary>
		/// Holds one language's settings, read from config when the instance is constructed; later
		/// config changes take effect only in a newly built instance.
		/// </summary>
		public class LanguageDefinition : IComparable
		{
			private int _sortOrder;
			private bool _enabled;
			private string _databaseKey;
            private bool _rightToLeft;
            private string _languageID;
            private string _buttonGraphicKey;
            private string _multimediaFolder;
 
			public LanguageDefinition(string lang)
			{
                // The none marker skips config entirely: it is disabled, sorts at -1, uses the
                // marker as both its ID and its key, and has an empty multimedia folder.
                if (lang.Equals(LanguageNoneValue))
                {
                    _enabled = false;
                    _sortOrder = -1;
                    _databaseKey = LanguageNoneValue;
                    _rightToLeft = false;
                    _languageID = LanguageNoneValue;
                    _buttonGraphicKey = LanguageNoneValue;
                    _multimediaFolder = "";
                    CultureCode = DefaultCultureCode;
                }
                else
                {
                    // Other names read their values under Languages\<lang>: Enabled defaults to
                    // true, DisplayOrder to 0, CultureCode to en-US, and MultimediaFolder to the
                    // language name itself, so "French" with no folder set uses "French".
                    _enabled = Cfg.GetBool(LanguageConfigKey + "\\" + lang, "Enabled", true);
                    _sortOrder = Cfg.GetInt(LanguageConfigKey + "\\" + lang, "DisplayOrder", 0);
                    _databaseKey = Cfg.GetString(LanguageConfigKey + "\\" + lang, "DatabaseName");
                    _rightToLeft = Cfg.GetBool(LanguageConfigKey + "\\" + lang, "RightToLeft", false);
                    _buttonGraphicKey = Cfg.GetString(LanguageConfigKey + "\\" + lang, "ButtonGraphicKey");
                    _multimediaFolder = Cfg.GetString(LanguageConfigKey + "\\" + lang, "MultimediaFolder", lang);
                    _languageID = lang;
                    CultureCode = Cfg.GetString(LanguageConfigKey + "\\" + lang, "CultureCode", DefaultCultureCode);
                }
            }

            public string LanguageID
            {
                get { return _languageID; }
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
            }

            public bool Enabled
            {
                get { return _enabled; }
            }

            public string DatabaseKey
            {
                get { return _databaseKey; }
            }

            public bool RightToLeft
            {
                get { return _rightToLeft; }
            }

            public string ButtonGraphicKey
            {
                get { return _buttonGraphicKey; }
            }

            public string MultimediaFolder
            {
                get { return _multimediaFolder; }
            }

            public string CultureCode { get; private set; }

            /// <summary>
            /// The display text is the database key, not the language ID.
            /// </summary>
            public override string ToString()
			{
				return DatabaseKey;
			}

            /// <summary>
            /// Given a language ID, returns the button graphic key.
            /// </summary>
            /// <param name="lang"></param>
            /// <returns></returns>
            public static string GetButtonGraphicKey(string lang)
            {
                // Reads the key straight from config without building a definition, so it also
                // answers for disabled languages.
                return Cfg.GetString(LanguageConfigKey + "\\" + lang, "ButtonGraphicKey");
            }

            public int CompareTo(object obj)
			{
				// An argument that is not a LanguageDefinition compares as equal.
				LanguageDefinition ld = obj as LanguageDefinition;
				if (ld == null)
					return 0;

				// sort first by defined sort order
				if (DisplayOrder != ld.DisplayOrder)
					return DisplayOrder.CompareTo(ld.DisplayOrder);

				// sort second by database key
				return DatabaseKey.CompareTo(ld.DatabaseKey);
			}
		}
	}
	}
