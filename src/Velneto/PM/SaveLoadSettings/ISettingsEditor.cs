/*
 * Three layered contracts that each take an XmlDocument and a load version string and return a
 * bool.
 */
namespace Velneto.PM.SaveLoadSettings
{
    using System.Xml;

    public interface ISettingsEditor
    {
        bool UpdateSettings(XmlDocument doc, string loadVersion);
    }
    
    /// <summary>
    /// Each derived interface adds an overload with one more argument, so a class implementing
    /// ISettingsEditor3 must supply all three UpdateSettings overloads.
    /// </summary>
    public interface ISettingsEditor2 : ISettingsEditor
    {
        bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion);
    };

    public interface ISettingsEditor3 : ISettingsEditor2
    {
        bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion, string filter);
    };
}
