// Stand-in for the maker's imaging engine COM library IMXDIWTEXTRENDERCOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWTEXTRENDERCOMPOSEAGGLib
{
    public interface IImxTextRenderComposeAgg2
    {
        dynamic FontSizeMax { get; set; }
        dynamic FontSizeMin { get; set; }
        dynamic HorzAlignment { get; set; }
        dynamic VertAlignment { get; set; }
        bool WordWrap { get; set; }
    }
}
