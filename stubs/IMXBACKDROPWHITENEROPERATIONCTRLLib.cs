// Stand-in for the maker's imaging engine COM library IMXBACKDROPWHITENEROPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXBACKDROPWHITENEROPERATIONCTRLLib
{
    public interface IImxBackdropWhitenerOperation
    {
        double AimWhite { get; set; }
        double BackdropFraction { get; set; }
        double DesaturationFactor { get; set; }
        void GetSubjectRegion(out double xOrigin, out double yOrigin, out double width, out double height);
        double MaxSubjectFraction { get; set; }
        int MinResolution { get; set; }
        void SetSubjectRegion(double p0, double p1, double p2, double p3);
        double SubjectRegionSize { get; set; }
    }
}
