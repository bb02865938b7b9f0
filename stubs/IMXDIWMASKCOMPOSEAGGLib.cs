// Stand-in for the maker's imaging engine COM library IMXDIWMASKCOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWMASKCOMPOSEAGGLib
{
    public interface IImxChromaKeySettings2
    {
        object CKeyCalibrationInfo { get; set; }
        object CKeyParameterFileName { get; set; }
        bool EnableLinearComposite { get; set; }
        bool EnableTintRemoval { get; set; }
    }
    public interface IImxMaskComposeAgg
    {
        string ForegroundSource { get; set; }
        string MaskSource { get; set; }
    }
}
