/*
 * Declares reading a CTSFile from a path name and writing one to a path name.
 */
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface ICtsFileIO
    {
        CTSFile ReadFile(string ctsPathname);

        void WriteFile(CTSFile ctsfile, string pathname);
    }
}
