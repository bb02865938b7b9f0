/*
 * Contract for reading the system base path and its root, and for turning brace-written path keys
 * into qualified paths.
 */
namespace Velneto.RetailPlatform.Config
{
    public interface IPathAccessor
    {
        string SystemBase
        {
            get;
        }
        string SystemBaseRootPath
        {
            get;
        }
        string Qualify(string path);
        string Qualify(string input, bool isPath);
        string[] GetPathKeys(string input);
        string GetPath(string pathkey);
    }
}
