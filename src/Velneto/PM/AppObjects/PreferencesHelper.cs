/*
 * Loads the preferences XML file named in configuration, edits attributes and slide lists inside
 * it, and writes it back. Callers get the document from OpenPreferencesFile, which returns null on
 * any failure, and pass it to the attract loop or thank-you setters. They then hand it to
 * SavePreferencesFile. Most setters read an XPath and an attribute name under the
 * AttractLoop\Settings key, with a built-in default, and route the value through
 * SetPreferencesValue. Slide lists come from two ISlideProvider classes: one wraps the thank-you
 * playlist, and the other orders configuration subkeys by their SortOrder values.
 */
namespace Velneto.PM.AppObjects
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Xml;

	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Device;
	using Velneto.RetailPlatform.ExternalInterfaceAgent;
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.Media;
	using Velneto.RetailPlatform.Logging;

	using Velneto.PM.EnablerManagement;

	/// <summary>
	/// PreferencesHelper provides methods to manage the XML preferences files used by the UI and the
	/// context navigators.  These files are used to share information across all applications and to
	/// persist information across power cycles.
	/// </summary>
	public class PreferencesHelper
	{
		/// <summary>
		/// Interface for retrieving slides(SWF or BMP) urls
		/// </summary>
		public interface ISlideProvider
		{
			/// <summary>
			/// Returns the count of slides
			/// </summary>
			int Count { get; }

			/// <summary>
			/// Returns the type of the slide (swf/bmp) for the given index
			/// </summary>
			string GetSlideType(int index);

			/// <summary>
			/// Returns the url of the slide for the given index
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			string GetSlideURL(int index);
		}

		/// <summary>
		/// Config key that holds the preferences file name and most of the XPath and attribute-name
		/// overrides.
		/// </summary>
		private const string PreferencesConfigRoot = "AttractLoop\\Settings";

		/// <summary>
		/// Flag specifying whether the barcode movie is to be shown.
		/// </summary>
		static private bool showBarcodeMovie = false;

		/// <summary>
		/// Trace or log messages.
		/// </summary>
		static private LoggingHelper _log = new LoggingHelper("PreferencesHelper");

		/// <summary>
		/// Writes the primary language, while the thank-you movie uses the current language.
		/// </summary>
		static public void SetLanguageForAttractLoop(XmlDocument prefs)
		{
			SetPreferencesLanguage(prefs, Languages.Primary);
		}

		static public void SetThermalFlagForAttractLoop(XmlDocument prefs)
		{
			// The flag follows whether the "AnyThermalPrinter" device is enabled; bool.ToString
			// writes it as "True" or "False".
			bool thermal = EnablerManager.IsDeviceEnabled("AnyThermalPrinter");
			SetPreferencesThermalFlag(prefs, thermal);
		}

		static public void SetSlidesForAttractLoop(XmlDocument prefs)
		{
			// The provider reads and sorts the configured playlist when it is constructed, so the
			// slides reflect the configuration at this call.
			string slidesXPath = Cfg.GetString(PreferencesConfigRoot, "AttractLoopSlidesXPath", "//preferences/attract_loop");
			SetPreferencesSlides(prefs, slidesXPath, new AttractLoopSlideProvider());
		}

		static public void SetKPTFlagForAttractLoop(XmlDocument prefs)
		{
			ImagingPrefsHelper prefsHelper = new ImagingPrefsHelper();
			// string.Equals is ordinal and case-sensitive, so only the exact value "KPT" turns the
			// flag on.
			bool isKPTEnabled = prefsHelper.ImageProcessing.Equals("KPT");
			SetKPTFlag(prefs, isKPTEnabled);
		}

		static public void SetMouseVisibilityForAttractLoop(XmlDocument prefs)
		{
			// The attract loop hides the mouse; the thank-you movie shows it.
			SetShowMouseFlag(prefs, false);
		}

		static public void SetJalvaViaForAttractLoop(XmlDocument prefs)
		{
			string xPath = Cfg.GetString(PreferencesConfigRoot, "JalvaViaXPath", "//preferences/jalvavia");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "JalvaViaAttribute", "value");

			// Stored as "True" or "False" with a capital letter, as produced by bool.ToString.
			string jalvaviaStateString = EnablerManager.IsDeviceEnabled("JalvaVia").ToString();

			SetPreferencesValue(prefs, xPath, attributeName, jalvaviaStateString);
		}

		static public void SetSlidesForThankYouMovie(XmlDocument prefs, bool thermExists)
		{
			string slidesXPath = Cfg.GetString(PreferencesConfigRoot, "ThankYouSlidesXPath", "//preferences/thank_you");
			// The playlist is fetched from PromotionManager when the provider is built.
			SetPreferencesSlides(prefs, slidesXPath, new ThankYouMovieSlideProvider());
		}

		static public void SetKPTFlagForThankYouMovie(XmlDocument prefs)
		{
		}

		static public void SetLanguageForThankYouMovie(XmlDocument prefs)
		{
			SetPreferencesLanguage(prefs, Languages.Current);
		}

		static public void SetThermalFlagForThankYouMovie(XmlDocument prefs)
		{
		}

		static public void SetSoundForThankYouMovie(XmlDocument prefs, string soundFiles)
		{
			// By default this targets the same thank_you node that holds the slides.
			// SetPreferencesSlides clears that node's attributes, so set the slides before the
			// sound.
			string xPath = Cfg.GetString(PreferencesConfigRoot, "ThankYouSoundXPath", "//preferences/thank_you");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "ThankYouSoundAttribute", "sound");
			SetPreferencesValue(prefs, xPath, attributeName, soundFiles);
		}

		static public void SetDurationForThankYouMovie(XmlDocument prefs, string duration)
		{
			string xPath = Cfg.GetString(PreferencesConfigRoot, "ThankYouDurationXPath", "//preferences/thank_you");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "ThankYouDurationAttribute", "duration");
			// Converts seconds to milliseconds, so "2.5" becomes "2500". float.Parse uses the
			// current culture and throws on null or non-numeric input before anything is written.
			duration = (float.Parse(duration)*1000).ToString();
			SetPreferencesValue(prefs, xPath, attributeName, duration);
		}

		static public void SetMouseVisibilityForThankYouMovie(XmlDocument prefs)
		{
			SetShowMouseFlag(prefs, true);
		}

		static public void SetBarcodeForThankYouMovie(XmlDocument prefs, bool thermalProductsExist)
		{
		}

		static public bool GetShowBarcodeMovie()
		{
			// Returns the static flag, which starts as false.
			return showBarcodeMovie;
		}
		#region Utilities

		/// <summary>
		/// Loads the contents of the attract loop preferences file into a new XmlDocument object
		/// and returns it.
		/// </summary>
		static public XmlDocument OpenPreferencesFile()
		{
			// The file name has no default, so a missing key ends here and the caller gets null.
			string filename = Cfg.GetString(PreferencesConfigRoot, "PreferencesFile");
			if (filename == null)
			{
				_log.LogErr("Could not retrieve attract loop preferences file name from configuration");
				return null;
			}

			// The configured name goes through PathAccessor.Qualify before the existence check.
			filename = PathAccessor.Qualify(filename);

			if (!File.Exists(filename))
			{
				_log.LogErr("Attract loop preferences file does not exist: " + filename);
				return null;
			}

			// Regardless of whether the file is marked as read-only, ensure that it's writable..
			FileAttributes attribs = File.GetAttributes(filename);
			// Clearing read-only here means the later SavePreferencesFile call on the same file
			// can overwrite it.
			if ((attribs & FileAttributes.ReadOnly) != 0)
			{
				File.SetAttributes(filename, attribs & ~FileAttributes.ReadOnly);
			}

			XmlDocument doc = null;

			try
			{
				doc = new XmlDocument();
				// Malformed XML or I/O errors are caught, logged with the full exception text and
				// turned into null, so callers must check the result.
				doc.Load(filename);
			}
			catch (Exception x)
			{
				_log.LogErr("Error loading preferences file into XmlDocument: " + filename + " -- " + x.ToString());
				return null;
			}
			return doc;
		}

		/// <summary>
		/// Stores the contents of the provided XmlDocument to the attract loop preferences file.
		/// </summary>
		static public void SavePreferencesFile(XmlDocument prefs)
		{
			// Reads the same key as OpenPreferencesFile, so the edited document is written back to
			// the file it came from.
			string filename = Cfg.GetString(PreferencesConfigRoot, "PreferencesFile");
			if (filename == null)
			{
				_log.LogErr("Could not retrieve attract loop preferences file name from configuration");
				return;
			}

			filename = PathAccessor.Qualify(filename);

			// Regardless of whether the file is marked as read-only, ensure that it's writable..
			if (File.Exists(filename))
			{
				// A missing file is not an error here, because XmlDocument.Save creates it.
				FileAttributes attribs = File.GetAttributes(filename);
				if ((attribs & FileAttributes.ReadOnly) != 0)
				{
					File.SetAttributes(filename, attribs & ~FileAttributes.ReadOnly);
				}
			}

			// Overwrites the whole file. Exceptions from Save are not caught and reach the caller.
			prefs.Save(filename);
		}

		static public void SetKPTFlag(XmlDocument prefs, bool KPTenabled)
		{
			string xpath = Cfg.GetString(PreferencesConfigRoot, "KPTXPath", "//preferences/kpt");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "KPTAttribute", "value");
			SetPreferencesValue(prefs, xpath, attributeName, KPTenabled.ToString());
		}

		/// <summary>
		/// Sets the flag to specify whether the barcode is to be shown.
		/// </summary>
		static public void SetBarcodeFlag(XmlDocument prefs, bool barcodeEnabled)
		{
			string xpath = Cfg.GetString(PreferencesConfigRoot, "BarcodeXPath", "//preferences/barcode");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "BarcodeAttribute", "value");
			SetPreferencesValue(prefs, xpath, attributeName, barcodeEnabled.ToString());
		}

		static public void SetShowMouseFlag(XmlDocument prefs, bool showMouse)
		{
			// By default, showMouse is an attribute of the root preferences element itself.
			string xpath = Cfg.GetString(PreferencesConfigRoot, "ShowMouseXPath", "//preferences");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "ShowMouseAttribute", "showMouse");
			SetPreferencesValue(prefs, xpath, attributeName, showMouse.ToString());
		}

		static public void SetDebugFlag(XmlDocument prefs)
		{
			string xpath = Cfg.GetString(PreferencesConfigRoot, "DebugXPath", "//preferences");
			string attributeName = Cfg.GetString(PreferencesConfigRoot, "DebugAttribute", "debug");
			// The value comes straight from configuration with a lowercase "false" default, unlike
			// the bool-based flags, which write "True" or "False".
			string attributeValue = Cfg.GetString(PreferencesConfigRoot, "DebugValue", "false");
			SetPreferencesValue(prefs, xpath, attributeName, attributeValue);
		}

		/// <summary>
		/// Uses the first node that matches the XPath. A missing node only logs a warning and
		/// leaves the document unchanged. A missing attribute is created, and an existing one is
		/// overwritten. An invalid XPath expression is not caught here.
		/// </summary>
		static public void SetPreferencesValue(XmlDocument prefs, string Xpath, string attributeName, string prefValue)
		{
			XmlNode thisNode = prefs.SelectSingleNode(Xpath);
			if (thisNode == null)
			{
				_log.LogWarn("Can't set preference value (node missing). Xpath=" + Xpath + "; attribute=" + attributeName);
				return;
			}
			XmlAttribute thisAttribute = thisNode.Attributes[attributeName];
			if (thisAttribute == null)
			{
				try
				{
					// The new attribute gets its value before it is appended, so the node never
					// holds an empty attribute.
					thisAttribute = prefs.CreateAttribute(attributeName);
					thisAttribute.Value = prefValue;
					thisNode.Attributes.Append(thisAttribute);
				}
				catch (Exception e)
				{
					_log.LogWarn("Can't set preference value (attribute missing). Xpath=" + Xpath + "; attribute=" + attributeName);
					_log.LogWarn( e.Message );
					_log.LogWarn( e.ToString() );
				}
			}
			else
			{
				thisAttribute.Value = prefValue;
			}
		}

		/// <summary>
		/// Set the thermal preference in the given preferences XmlDocument.
		/// </summary>
		static public void SetPreferencesThermalFlag(XmlDocument prefs, bool thermalValue)
		{
			string thermalXPath = Cfg.GetString(PreferencesConfigRoot, "ThermalXPath", "//preferences/thermal");
			string thermalAttribute = Cfg.GetString(PreferencesConfigRoot, "ThermalAttribute", "value");
			SetPreferencesValue(prefs, thermalXPath, thermalAttribute, thermalValue.ToString());
		}

		/// <summary>
		/// Set the language in the given preferences XmlDocument.
		/// </summary>
		static public void SetPreferencesLanguage(XmlDocument prefs, string language)
		{
			//the path, attribute
			string languageXPath = Cfg.GetString(PreferencesConfigRoot, "LanguageXPath", "//preferences/language");
			string attribute = Cfg.GetString(PreferencesConfigRoot, "LanguageAttribute", "value");

			// The attribute receives the language definition's MultimediaFolder, not the language
			// name that was passed in.
			Languages.LanguageDefinition langDef = new Languages.LanguageDefinition(language);
			SetPreferencesValue(prefs, languageXPath, attribute, langDef.MultimediaFolder);
		}

		/// <summary>
		/// Set the language in the given preferences XmlDocument.
		/// </summary>
		static public void SetPreferencesCurrentLanguage(XmlDocument prefs, string language)
		{
			Languages.LanguageDefinition langDef = new Languages.LanguageDefinition(language);

			//the path, attribute
			SetPreferencesValue(prefs, "//preferences/current_language", "value", langDef.MultimediaFolder);
		}

		static public void SetPreferencesSlides(XmlDocument prefs, string slidesXpath, ISlideProvider slideProvider)
		{
			XmlNode slidesNode = prefs.SelectSingleNode(slidesXpath);
			// RemoveAll on an element drops its attributes as well as its children. Any sound or
			// duration attribute already set on the same node is lost, so call this first.
			slidesNode.RemoveAll();

			// Adds one slide element per index, in provider order. For example, a URL ending in
			// "intro.swf" yields type "swf" and that URL.
			for (int i=0; i<slideProvider.Count; i++)
			{
				XmlElement slideElement = prefs.CreateElement("slide");
				slidesNode.AppendChild(slideElement);
				
				XmlAttribute typeAttribute = prefs.CreateAttribute("type");
				typeAttribute.Value = slideProvider.GetSlideType(i);
				slideElement.Attributes.Append(typeAttribute);

				XmlAttribute urlAttribute = prefs.CreateAttribute("url");
				urlAttribute.Value = slideProvider.GetSlideURL(i);
				slideElement.Attributes.Append(urlAttribute);
			}
		}

		#endregion

	}

	public class ThankYouMovieSlideProvider : PreferencesHelper.ISlideProvider
	{
		/// <summary>
		/// Playlist entries captured when the provider is constructed; later playlist changes are
		/// not seen.
		/// </summary>
		private string[] _playList;

		public ThankYouMovieSlideProvider()
		{
			_playList = PromotionManager.GetThankYouPlaylist();
			if ( _playList == null )
			{
				// A null playlist becomes an empty array, so Count is 0 and no slide elements are
				// written.
				_playList = new string[0];
			}
		}

		#region ISlideProvider Members

		public int Count
		{
			get
			{
				return _playList.Length;
			}
		}

		public string GetSlideType(int index)
		{
			string ext = Path.GetExtension(GetSlideURL(index));
			// Path.GetExtension returns ".swf" with its dot, which this loop strips. A path
			// without an extension yields an empty type.
			while (ext.StartsWith("."))
			{
				ext = ext.Substring(1);
			}
			return ext;
		}

		public string GetSlideURL(int index)
		{
			string playItem = _playList[index];
			// Each call qualifies the raw entry again; nothing is cached.
			playItem = PathAccessor.Qualify(playItem);
			return playItem;
		}

		#endregion
	}

	public class AttractLoopSlideProvider : PreferencesHelper.ISlideProvider, IComparer
	{
		/// <summary>
		/// Each subkey under this key describes one attract loop segment.
		/// </summary>
		private const string PlayListConfigRoot = "AttractLoopPlaylist";

		private string[] _playListKeys;

		public AttractLoopSlideProvider()
		{
			_playListKeys = Cfg.GetSubKeyNames(PlayListConfigRoot);
			if ( _playListKeys == null )
			{
				_playListKeys = new string[0];
			}
			// Sorts the subkey names by their SortOrder values, using this class's Compare.
			// Array.Sort is not stable, so keys with equal SortOrder, including keys without one
			// (which count as 0), have no fixed relative order.
			Array.Sort(_playListKeys, this);
		}

		#region ISlideProvider Members

		public int Count
		{
			get
			{
				return _playListKeys.Length;
			}
		}

		public string GetSlideType(int index)
		{
			string ext = Path.GetExtension(GetSlideURL(index));
			while ( ext.StartsWith(".") )
			{
				ext = ext.Substring(1);
			}
			return ext;
		}

		public string GetSlideURL(int index)
		{
			string segmentPath = Path.Combine(PlayListConfigRoot, _playListKeys[index]);
			// The segment path is lowercased. If AttractLoopSegment is missing, the default "SWF"
			// becomes "swf", which has no extension, so GetSlideType returns an empty string.
			return Cfg.GetString(segmentPath, "AttractLoopSegment", "SWF").ToLower();
		}

		#endregion

		#region IComparer Members

		public int Compare(object x, object y)
		{
			// Reads configuration for both keys on every comparison. For example, SortOrder 2
			// against 5 gives a negative result, so the first key is placed earlier.
			int xIndex = Cfg.GetInt(Path.Combine(PlayListConfigRoot, x.ToString()), "SortOrder", 0);
			int yIndex = Cfg.GetInt(Path.Combine(PlayListConfigRoot, y.ToString()), "SortOrder", 0);
			return xIndex.CompareTo(yIndex);
		}
		#endregion
	}

}
