// Stand-in for the maker's EPXPRINTRENDITIONSLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXPRINTRENDITIONSLib
{
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("F230E2DB-74EE-473C-9BB1-41A1AD958077"), System.Runtime.InteropServices.CoClass(typeof(EpxMultiPartialPrintRenditionClass))]
    public interface EpxMultiPartialPrintRendition : IEpxMultiPartialPrintRendition
    {
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("1F12E66D-1233-4AB0-936C-6096146B8B05"), System.Runtime.InteropServices.CoClass(typeof(EpxPrintOrderRenditionClass))]
    public interface EpxPrintOrderRendition : IEpxPrintOrderRendition
    {
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("8B0F8079-DB77-4137-B17F-53B1ABA134CC"), System.Runtime.InteropServices.CoClass(typeof(EpxPrintRenditionClass))]
    public interface EpxPrintRendition : IEpxPrintRendition
    {
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("371EFE04-1DD7-4AD8-A534-BAA3AD845BB7"), System.Runtime.InteropServices.CoClass(typeof(EpxStdPrinterSelectorClass))]
    public interface EpxStdPrinterSelector
    {
    }
    public interface IEKCStagedOutputRenditionEvents_Event
    {
    }
    public interface IEpxMultiPartialPrintRendition2
    {
        int VirtualProductId { get; set; }
        bool SharesWithOtherRenditions { get; set; }
        bool HasVirtualProductId { get; }
    }
    public interface IEpxPrintJobCoordinator2
    {
    }
    public interface IEpxPrintJobCoordinator3
    {
    }
    public interface IEpxPrintRendition2
    {
    }
    public interface IEpxPrintRendition3
    {
    }
    public interface IEpxPrintRendition4
    {
    }
    public interface IEpxPrinterSelection
    {
    }
    public interface IEpxRenditionPrintCount
    {
    }
    public interface _IEpxPrintOrderRenditionEvents_Event
    {
    }
    public interface _IEpxPrintRenditionEvents_Event
    {
    }
}
