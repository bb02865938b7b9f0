/*
 * Edits a key tree by key path; setting, creating and deleting each return a bool.
 */
namespace Velneto.RetailPlatform.Config
{
    public interface IConfigSetWriter
    {
        bool SetValue(string keypath, string valuename, string data);
        bool CreateSubKey(string keypath, string subkeyname);
        bool DeleteValue(string keypath, string valuename);
        bool DeleteKey(string keypath);
    }
}
