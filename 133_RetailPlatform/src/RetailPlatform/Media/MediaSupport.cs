using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Texts, graphics, button graphics, multimedia, fonts, colours and coordinates by key.
	/// (First shape: until the accessors' databases join, each key gives what an accessor gives for a key it lacks.)
	/// </summary>
	public class MediaSupport : IMediaSupport
	{
		private static MediaSupport m_instance;
		private static readonly object m_instanceLock = new object();
		private string m_language = "English - US";

		protected int m_txtCacheSize;
		protected HashQueue m_txtCache;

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
		}

		protected virtual void Initialize()
		{
		}

		public string CurrentLanguage
		{
			get { return m_language; }
			set { m_language = value; }
		}

		public string GetTextString(string strID) { return GetTextStringDef(strID, CurrentLanguage, strID); }
		public string GetTextString(string strID, string lang) { return GetTextStringDef(strID, lang, strID); }
		public string GetTextStringDef(string strID, string defaultTextString) { return GetTextStringDef(strID, CurrentLanguage, defaultTextString); }
		public virtual string GetTextStringDef(string strID, string lang, string defaultTextString) { return defaultTextString; }
		public string GetTextStringSubst(string strID, string[] subst) { return GetTextStringSubst(strID, subst, CurrentLanguage); }
		public string GetTextStringSubst(string strID, string[] subst, string lang) { return GetTextString(strID, lang); }
		public string GetMetricOrEnglishKey(string key) { return key; }

		public Bitmap GetBitmap(string name) { return InvalidBitmap(); }
		public bool IsValidBitmap(string name) { return false; }
		public string GetBitmapPath(string name) { return ""; }
		public Bitmap GetButtonGraphic(string strID, ButtonGraphicType version) { return InvalidBitmap(); }
		public string GetButtonPath(string strID, ButtonGraphicType version) { return ""; }
		public string GetMultiMedia(string strID) { return ""; }

		public Font GetFont(TextType fontType) { return FontAccessor.MakeFont(TextType.DEFAULT); }
		public Font GetFontForCategory(TextCategory category) { return FontAccessor.MakeFont(TextType.DEFAULT); }
		public Font GetFontForDescriptor(string descriptor) { return GetFontForDescriptor(descriptor, FontStyle.Regular); }
		public Font GetFontForDescriptor(string descriptor, FontStyle style) { return FontAccessor.MakeFont(TextType.DEFAULT); }

		public void PlayAudio(string fileName, bool sync) { }
		public double PlayAudio(string audioName, AudioCategory audioCategory) { return 0; }
		public double PlayAudio(string audioName, AudioCategory audioCategory, EventHandler handler) { return 0; }
		public double MeasureAudio(string audioName) { return 0; }

		public Rectangle GetCoords(string formID, string controlID) { return new Rectangle(0, 0, 0, 0); }
		public Color GetColor(string name) { return GetColor(name, Color.Black); }
		public Color GetColor(string name, Color defaultColor) { return defaultColor; }

		public void ResetCache() { }
		public void RemoveBitmapFromCache(string key) { }
		public void RemoveBitmapFromCache(string key, bool dispose) { }

		private static Bitmap InvalidBitmap()
		{
			return new Bitmap(50, 50);
		}
	}
}
