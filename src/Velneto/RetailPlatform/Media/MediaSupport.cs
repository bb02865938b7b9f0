using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Texts, graphics, button graphics, multimedia, fonts, colours and coordinates by key, for the
	/// current language, from the media databases that PathAccessor names:
	/// "apptext-database" (texts, colours and the "Text Category_" font tables), "bitmap-database",
	/// "button-database", "multimedia-database" (file names, qualified by PathAccessor) and "coordinate-database".
	/// A key with no entry gives what its accessor gives for a missing key.
	/// </summary>
	public partial class MediaSupport : IMediaSupport
	{
		private const string CacheSettingsKey = "Velneto.RetailPlatform.Media\\Cache Settings";
		private const string OtherSettingsKey = "Velneto.RetailPlatform.Media\\Other Settings";
		private const string EnglishColumn = "English - US";
		private const string MetricKeySuffix = ".Metric";

		private static MediaSupport m_instance;
		private static readonly object m_instanceLock = new object();
		private static readonly LoggingHelper m_log = new LoggingHelper("MediaSupport");

		protected TextAccessor m_txtAccessor;
		protected BitmapAccessor m_bmpAccessor;
		protected ButtonPathAccessor m_btnAccessor;
		protected TextAccessor m_mmAccessor;
		protected CoordinateAccessor m_coordAccessor;

		protected int m_txtCacheSize;
		protected HashQueue m_txtCache;
		protected int m_bmpCacheSize;
		protected HashQueue m_bmpCache;

		private readonly Hashtable m_languageColumns = Hashtable.Synchronized(new Hashtable());

		public static MediaSupport Instance
		{
			get
			{
				lock (m_instanceLock)
				{
					if (m_instance == null)
						m_instance = new MediaSupport();
					return m_instance;
				}
			}
		}

		protected MediaSupport()
		{
			Initialize();
			Languages.Changed += delegate { m_languageColumns.Clear(); };
		}

		/// <summary>
		/// Opens the media databases and makes the caches (sizes from "...\Cache Settings").
		/// </summary>
		protected virtual void Initialize()
		{
			m_txtCacheSize = Cfg.GetInt(CacheSettingsKey, "TextCacheSize", 1000);
			m_bmpCacheSize = Cfg.GetInt(CacheSettingsKey, "BitmapCacheSize", 100);

			m_txtAccessor = new TextAccessor();
			m_txtAccessor.ReplaceNewlines = true;
			if (Cfg.ValueExists(OtherSettingsKey, "TextCategoryTablePrefix"))
				m_txtAccessor.TextCategoryTablePrefix = Cfg.GetString(OtherSettingsKey, "TextCategoryTablePrefix");
			m_txtAccessor.OpenDataBase(PathAccessor.GetPath("apptext-database"));

			m_bmpAccessor = new BitmapAccessor();
			m_bmpAccessor.OpenDataBase(PathAccessor.GetPath("bitmap-database"));

			m_btnAccessor = new ButtonPathAccessor();
			m_btnAccessor.OpenDataBase(PathAccessor.GetPath("button-database"));

			m_mmAccessor = new TextAccessor();
			m_mmAccessor.OpenDataBase(PathAccessor.GetPath("multimedia-database"));

			m_coordAccessor = new CoordinateAccessor();
			m_coordAccessor.OpenDataBase(PathAccessor.GetPath("coordinate-database"));

			m_txtCache = m_txtCacheSize > 0 ? new HashQueue(m_txtCacheSize) : null;
			m_bmpCache = m_bmpCacheSize > 0 ? new HashQueue(m_bmpCacheSize) : null;
		}

		#region Language
		public string CurrentLanguage
		{
			get { return Languages.Current; }
			set { Languages.Current = value; }
		}

		/// <summary>
		/// The database column of a language: its "DatabaseName" under "Languages\&lt;language&gt;", else its own name.
		/// </summary>
		protected string LanguageColumn(string lang)
		{
			if (String.IsNullOrEmpty(lang))
				lang = Languages.Current;
			string column = (string)m_languageColumns[lang];
			if (column == null)
			{
				column = new Languages.LanguageDefinition(lang).DatabaseKey;
				if (String.IsNullOrEmpty(column))
					column = lang;
				m_languageColumns[lang] = column;
			}
			return column;
		}
		#endregion

		#region Texts
		public string GetTextString(string strID)
		{
			return GetTextStringDef(strID, CurrentLanguage, strID);
		}

		public string GetTextString(string strID, string lang)
		{
			return GetTextStringDef(strID, lang, strID);
		}

		public string GetTextStringDef(string strID, string defaultTextString)
		{
			return GetTextStringDef(strID, CurrentLanguage, defaultTextString);
		}

		public virtual string GetTextStringDef(string strID, string lang, string defaultTextString)
		{
			if (String.IsNullOrEmpty(strID) || m_txtAccessor == null)
				return defaultTextString;

			string column = LanguageColumn(lang);
			string cacheKey = column + "\n" + strID;
			if (m_txtCache != null)
			{
				string cached = (string)m_txtCache[cacheKey];
				if (cached != null)
					return cached;
			}

			string text = m_txtAccessor[strID, column];
			if (text == null)
				return defaultTextString;

			if (m_txtCache != null)
				m_txtCache[cacheKey] = text;
			return text;
		}

		/// <summary>
		/// The text of a key in the current language; null where the text database has none (or is not open).
		/// </summary>
		private string LookUpText(string key)
		{
			if (m_txtAccessor == null || !m_txtAccessor.IsOpen || String.IsNullOrEmpty(key))
				return null;
			return GetTextStringDef(key, null, null);
		}

		public string GetTextStringSubst(string strID, params string[] subst)
		{
			return GetTextStringSubst(strID, subst, CurrentLanguage);
		}

		/// <summary>
		/// The text with {0}, {1}... replaced by the given strings.
		/// </summary>
		public string GetTextStringSubst(string strID, string[] subst, string lang)
		{
			string text = GetTextString(strID, lang);
			if (text == null || subst == null)
				return text;
			for (int i = 0; i < subst.Length; i++)
				text = text.Replace("{" + i + "}", subst[i]);
			return text;
		}

		/// <summary>
		/// With metric display on, the key's metric text (key + ".Metric") where the text database has one; else the key.
		/// </summary>
		public string GetMetricOrEnglishKey(string key)
		{
			if (key == null || !Languages.MetricsDisplay)
				return key;
			string metricKey = key + MetricKeySuffix;
			return LookUpText(metricKey) != null ? metricKey : key;
		}
		#endregion

		#region Graphics
		public Bitmap GetBitmap(string name)
		{
			string column = LanguageColumn(null);
			string cacheKey = column + "\n" + name;
			if (m_bmpCache != null)
			{
				Bitmap cached = m_bmpCache[cacheKey] as Bitmap;
				if (cached != null)
					return cached;
			}

			if (m_bmpAccessor == null || !m_bmpAccessor.IsValidBitmap(name, column))
				return BitmapAccessor.MakeInvalidBitmap(name);

			Bitmap bitmap = m_bmpAccessor.MakeBitmap(name, column);
			if (m_bmpCache != null)
				m_bmpCache[cacheKey] = bitmap;
			return bitmap;
		}

		public bool IsValidBitmap(string name)
		{
			return m_bmpAccessor != null && m_bmpAccessor.IsValidBitmap(name, LanguageColumn(null));
		}

		/// <summary>
		/// The qualified file of a graphic key (current language, else English); "" for a key with no entry.
		/// </summary>
		public string GetBitmapPath(string name)
		{
			if (m_bmpAccessor == null || !m_bmpAccessor.IsOpen || String.IsNullOrEmpty(name))
				return "";
			string filename = m_bmpAccessor[name, LanguageColumn(null)];
			if (filename == null)
				filename = m_bmpAccessor[name, EnglishColumn];
			return filename == null ? "" : PathAccessor.Qualify(filename);
		}

		public Bitmap GetButtonGraphic(string strID, ButtonGraphicType version)
		{
			if (m_btnAccessor == null)
				return BitmapAccessor.MakeInvalidBitmap(strID);
			return m_btnAccessor.MakeBitmap(strID, BaseState(version), LanguageColumn(null));
		}

		/// <summary>
		/// The qualified file of a button graphic's state; "" where there is none.
		/// </summary>
		public string GetButtonPath(string strID, ButtonGraphicType version)
		{
			if (m_btnAccessor == null || String.IsNullOrEmpty(strID))
				return "";
			return m_btnAccessor.GetButtonPath(strID, BaseState(version));
		}

		/// <summary>
		/// The four states of the button table, for the names the screens give them.
		/// </summary>
		protected static ButtonGraphicType BaseState(ButtonGraphicType version)
		{
			switch (version)
			{
				case ButtonGraphicType.DOWN:
				case ButtonGraphicType.Down:
				case ButtonGraphicType.down:
					return ButtonGraphicType.DOWN;
				case ButtonGraphicType.HILIGHTED:
				case ButtonGraphicType.Hilighted:
				case ButtonGraphicType.hilighted:
				case ButtonGraphicType.Focused:
					return ButtonGraphicType.HILIGHTED;
				case ButtonGraphicType.DISABLED:
				case ButtonGraphicType.Disabled:
				case ButtonGraphicType.disabled:
					return ButtonGraphicType.DISABLED;
				default:
					return ButtonGraphicType.UP;
			}
		}

		public void ResetCache()
		{
			if (m_txtCache != null)
				m_txtCache.Clear();
			if (m_bmpCache != null)
				m_bmpCache.Clear();
			m_languageColumns.Clear();
			CloseDataBases();
			Initialize();
		}

		public void RemoveBitmapFromCache(string key)
		{
			RemoveBitmapFromCache(key, false);
		}

		public void RemoveBitmapFromCache(string key, bool dispose)
		{
			if (m_bmpCache == null || key == null)
				return;
			foreach (object cacheKey in new ArrayList(m_bmpCache.Keys))
			{
				string s = cacheKey as string;
				if (s == null || !s.EndsWith("\n" + key))
					continue;
				Bitmap bitmap = m_bmpCache[cacheKey] as Bitmap;
				m_bmpCache.Remove(cacheKey);
				if (dispose && bitmap != null)
					bitmap.Dispose();
			}
		}

		private void CloseDataBases()
		{
			BaseAccessor[] accessors = { m_txtAccessor, m_bmpAccessor, m_btnAccessor, m_mmAccessor, m_coordAccessor };
			foreach (BaseAccessor accessor in accessors)
				if (accessor != null)
					accessor.CloseDataBase("");
		}
		#endregion

		#region Multimedia and audio
		/// <summary>
		/// The qualified file of a multimedia key (current language, else English); "" for a key with no entry.
		/// </summary>
		public string GetMultiMedia(string strID)
		{
			if (m_mmAccessor == null || !m_mmAccessor.IsOpen || String.IsNullOrEmpty(strID))
				return "";
			string filename = m_mmAccessor[strID, LanguageColumn(null)];
			if (filename == null)
				filename = m_mmAccessor[strID, EnglishColumn];
			return filename == null ? "" : PathAccessor.Qualify(filename);
		}

		/// <summary>
		/// Plays an audio file (a path, as GetMultiMedia gives); sync waits until its length is known.
		/// </summary>
		public void PlayAudio(string fileName, bool sync)
		{
			double duration = 0;
			if (!String.IsNullOrEmpty(fileName))
				StartAudio(fileName, sync ? AudioCategory.FlagWantDuration : AudioCategory.Default, null, ref duration);
		}

		public double PlayAudio(string audioName, AudioCategory audioCategory)
		{
			return PlayAudio(audioName, audioCategory, null);
		}

		public double PlayAudio(string audioName, AudioCategory audioCategory, EventHandler handler)
		{
			double duration = 0;
			string fileName = GetMultiMedia(audioName);
			if (fileName.Length == 0)
				m_log.LogDebug("No audio for key " + audioName);
			else
				StartAudio(fileName, audioCategory, handler, ref duration);
			return duration;
		}

		public double MeasureAudio(string audioName)
		{
			double duration = 0;
			string fileName = GetMultiMedia(audioName);
			if (fileName.Length > 0)
				MeasureAudioFile(fileName, ref duration);
			return duration;
		}

		// played by AudioHelper (MediaSupport.Audio.cs, built once the media player it drives is there)
		partial void StartAudio(string fileName, AudioCategory audioCategory, EventHandler handler, ref double duration);
		partial void MeasureAudioFile(string fileName, ref double duration);
		#endregion

		#region Fonts, colours, coordinates
		public Font GetFont(TextType fontType)
		{
			// the types past FONT_TERMINAL have no font parameters of their own
			if (fontType > TextType.FONT_TERMINAL)
				fontType = TextType.DEFAULT;
			return FontAccessor.MakeFont(fontType);
		}

		public Font GetFontForCategory(TextCategory category)
		{
			if (m_txtAccessor == null)
				return FontAccessor.MakeFont(TextType.DEFAULT);
			return m_txtAccessor.MakeFontForCategory(category, LanguageColumn(null));
		}

		public Font GetFontForDescriptor(string descriptor)
		{
			return GetFontForDescriptor(descriptor, FontStyle.Regular);
		}

		/// <summary>
		/// The font of the font-table row named by the descriptor, with the style added.
		/// </summary>
		public Font GetFontForDescriptor(string descriptor, FontStyle style)
		{
			Font font = m_txtAccessor == null ? FontAccessor.MakeFont(TextType.DEFAULT) : m_txtAccessor.MakeFontForCategory(descriptor, LanguageColumn(null));
			if (style == FontStyle.Regular || (font.Style & style) == style)
				return font;
			Font styled = new Font(font, font.Style | style);
			font.Dispose();
			return styled;
		}

		public Rectangle GetCoords(string formID, string controlID)
		{
			if (m_coordAccessor == null)
				return new Rectangle(0, 0, 0, 0);
			return m_coordAccessor.GetCoordinates(formID + "." + controlID, LanguageColumn(null));
		}

		public Color GetColor(string name)
		{
			return GetColor(name, Color.Black);
		}

		/// <summary>
		/// A colour from the text database: "R,G,B", "A,R,G,B", "#RRGGBB" or a colour name.
		/// </summary>
		public Color GetColor(string name, Color defaultColor)
		{
			string value = LookUpText(name);
			if (value == null)
				return defaultColor;
			try
			{
				string[] parts = value.Split(',');
				if (parts.Length == 3)
					return Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()));
				if (parts.Length == 4)
					return Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()), int.Parse(parts[3].Trim()));
				Color color = ColorTranslator.FromHtml(value.Trim());
				return color.IsEmpty ? defaultColor : color;
			}
			catch (Exception e)
			{
				m_log.LogWarn("Colour " + name + "=" + value + ": " + e.Message);
				return defaultColor;
			}
		}
		#endregion

		/// <summary>
		/// The button accessor, which also gives the file that a button state names.
		/// </summary>
		protected class ButtonPathAccessor : ButtonAccessor
		{
			private static readonly string[] StateColumns = { "UP", "DOWN", "HIGHLIGHTED", "DISABLED" };

			public string GetButtonPath(string key, ButtonGraphicType state)
			{
				if (!m_isOpen)
					return "";
				string fn = GetValueFromDatabaseDef("ButtonState", "ButtonID", key, StateColumns[(int)state], null);
				if (String.IsNullOrEmpty(fn))
				{
					string graphic = PathAccessor.Qualify(key + "-" + state.ToString() + ".png");
					return File.Exists(graphic) ? graphic : "";
				}
				return PathAccessor.Qualify(fn);
			}
		}
	}
}
