/*
 * Reads a key tree by key path: lists subkeys and value names, tests existence and reads values,
 * one overload taking default data.
 */
namespace Velneto.RetailPlatform.Config
{
    public interface IConfigSetReader
    {
        string[] GetSubKeyNames(string keypath);
        string[]  GetValueNames(string keypath);
        bool      KeyExists(string keypath);
        bool      ValueExists(string keypath, string valuename);
        string    GetValue(string keypath, string valuename);
        string    GetValue(string keypath, string valuename, string defaultdata);
    }
}
