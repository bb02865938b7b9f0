/*
 * Base for the settings helpers. It gives each subclass a lazily created logger named by its
 * LoggingSourceName and a way to collect messages in one XML error document.
 */
using System.Xml;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
  public abstract class SettingsHelperBase : ISettingsHelper
  {
    protected LoggingHelper _eventLogger = null;
    protected virtual string LoggingSourceName
    {
      get { return "SettingsHelperBase"; }
    }
    protected LoggingHelper LoggingHelper
    {
      get
      {
        // The logger is created on first use, so it takes the name from the subclass's
        // LoggingSourceName override.
        if (null == _eventLogger)
        {
          _eventLogger = new LoggingHelper(LoggingSourceName);
        }
        return _eventLogger;
      }
    }

    public abstract XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet);
    public abstract XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet);

    /// <summary>
    /// The first call creates the document with a root element named by LoggingSourceName. Each
    /// call then appends one element named by severity that holds msg, so two warnings from
    /// RBMSettingsHelper give a root RBMSettingsHelper element with two Warning children. Severity
    /// must be a valid XML element name, or CreateElement throws.
    /// </summary>
    protected void WriteErrorInFile(
      string severity, 
      string msg, 
      ref XmlDocument errorDoc)
    {
      XmlNode root;
      if (null == errorDoc)
      {
        errorDoc = new XmlDocument();
        root = errorDoc.CreateElement(LoggingSourceName);
        errorDoc.AppendChild(root);
      }

      XmlNode node = errorDoc.CreateElement(severity);
      node.InnerText = msg;

      errorDoc.DocumentElement.AppendChild(node);
    }
  }

}
