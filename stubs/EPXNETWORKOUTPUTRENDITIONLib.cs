// Stand-in for the maker's EPXNETWORKOUTPUTRENDITIONLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXNETWORKOUTPUTRENDITIONLib
{
    public interface IEpxNetworkOutputOrderRendition
    {
        object ExportOrderRendition { get; set; }
        string[] Filenames { get; set; }
        string LabOrderId { get; set; }
        int OrderId { get; set; }
        object SuccessfulProductIDs { get; set; }
    }
}
