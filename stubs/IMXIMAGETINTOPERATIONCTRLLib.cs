// Stand-in for the maker's imaging engine COM library IMXIMAGETINTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXIMAGETINTOPERATIONCTRLLib
{
    public interface IImxImageTintOperation
    {
        double BgBlue { get; set; }
        double BgGreen { get; set; }
        double BgRed { get; set; }
        double DesaturateHighlights { get; set; }
        double Opacity { get; set; }
        double SaturationExponent { get; set; }
        double TintBlue { get; set; }
        double TintGreen { get; set; }
        double TintRed { get; set; }
    }
}
