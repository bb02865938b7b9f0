// Stand-in for the maker's EPXEXPORTRENDITIONSLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXEXPORTRENDITIONSLib
{
    public interface IEpxExportOrderRendition11
    {
        long get_ExportCount(int productId);
        string get_FileName(int productId, int ii);
    }
    public interface IEpxExportOrderRendition2
    {
        string get_FileName(int productId, int p1);
    }
}
