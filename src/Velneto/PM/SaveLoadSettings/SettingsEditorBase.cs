using Velneto.RetailPlatform.Logging;
using System.Xml;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Class that serves as a base class of all SettingEditors
	/// </summary>
	public class SettingsEditorBase : ISettingsEditor
	{
		// the logger used by all of the editors
		private LoggingHelper _logger = null;

		/// <summary>
		/// ctor
		/// </summary>
        public SettingsEditorBase() { }

		/// <summary>
		/// Update the passed in settings document
		/// </summary>
		/// <param name="doc">the settings document</param>
		/// <param name="loadVersion">the save settings version that was loaded from the document:  ie
		/// the version in the document </param>
		/// <returns>true if the doc was updated</returns>
	    public virtual bool UpdateSettings(XmlDocument doc, string loadVersion)
	    {
	        return true;
	    }

	    /// <summary>
		/// Readonly wrapper for the logger
		/// </summary>
		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper(GetType().Name);
				}
				return _logger;
			}
		}
	}
}
