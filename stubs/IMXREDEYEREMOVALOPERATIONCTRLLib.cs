// Stand-in for the maker's imaging engine COM library IMXREDEYEREMOVALOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXREDEYEREMOVALOPERATIONCTRLLib
{
    public interface IImxRedeyeRemovalOperation
    {
        void AddRegion(float mXLoc, float mYLoc, float mWidth, float mHeight);
        string Label { get; set; }
        dynamic RedRatio { get; set; }
    }
    public interface IImxRedeyeRemovalOperation2
    {
        bool Blur { get; set; }
        float BodyLightnessFactor { get; set; }
        float BorderLightnessFactor { get; set; }
        bool IgnoreShape { get; set; }
        string KernelFilename { get; set; }
        int NumberOfEyes { get; set; }
        void RemoveAllRegions();
        bool RestrictedColor { get; set; }
    }
}
