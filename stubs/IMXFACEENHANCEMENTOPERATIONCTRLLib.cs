// Stand-in for the maker's imaging engine COM library IMXFACEENHANCEMENTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXFACEENHANCEMENTOPERATIONCTRLLib
{
    public interface IImxFaceEnhancementOperation
    {
        string ASMModelFile { get; set; }
        string ASMSearchParmFile { get; set; }
        bool DefaultApplyEyeAndTeethWhitening { get; set; }
        bool DefaultApplySkinEnhancement { get; set; }
        bool DefaultApplyTextureEnhancement { get; set; }
        int DefaultEyeWhitening { get; set; }
        int DefaultSkinShadow { get; set; }
        int DefaultSkinSmoothing { get; set; }
        int DefaultTeethWhitening { get; set; }
        int DefaultTextureCoarse { get; set; }
        int DefaultTextureDepth { get; set; }
        int DefaultTextureFine { get; set; }
        int DefaultTextureGrain { get; set; }
        bool DefaultUseBlemishMask { get; set; }
        bool DefaultUseHairMask { get; set; }
        int DetectFaces();
        string FDParameterFile { get; set; }
        string FDTrainingDataDir { get; set; }
        object FaceDetectionResults { get; set; }
        bool GetApplyEyeAndTeethWhitening(int i);
        bool GetApplyTextureEnhancement(int i);
        bool GetAppySkinEnhancement(int i);
        int GetEyeWhitening(int i);
        void GetFaceBoundingBox(int i, out double x, out double y, out double width, out double height);
        int GetSkinShadow(int i);
        int GetSkinSmoothing(int i);
        int GetTeethWhitening(int i);
        int GetTextureCoarse(int i);
        int GetTextureDepth(int i);
        int GetTextureFine(int i);
        int GetTextureGrain(int i);
        bool GetUseBlemishMask(int i);
        bool GetUseHairMask(int i);
        bool HasFaceSpecificEnhancementValuesForFace(int i);
        int NumFacesFound { get; set; }
        void ResetFaceEnhancementPropertiesForAllFaces();
        bool RetainFaceDetectionResults { get; set; }
        void SetApplyEyeAndTeethWhitening(int mCurrFaceIndex, bool parmValue);
        void SetApplySkinEnhancement(int mCurrFaceIndex, bool parmValue);
        void SetApplyTextureEnhancement(int mCurrFaceIndex, bool parmValue);
        void SetEyeWhitening(int mCurrFaceIndex, int parmValue);
        void SetSkinShadow(int mCurrFaceIndex, int parmValue);
        void SetSkinSmoothing(int mCurrFaceIndex, int parmValue);
        void SetTeethWhitening(int mCurrFaceIndex, int parmValue);
        void SetTextureCoarse(int mCurrFaceIndex, int parmValue);
        void SetTextureDepth(int mCurrFaceIndex, int parmValue);
        void SetTextureFine(int mCurrFaceIndex, int parmValue);
        void SetTextureGrain(int mCurrFaceIndex, int parmValue);
        void SetUseBlemishMask(int mCurrFaceIndex, bool parmValue);
        void SetUseHairMask(int mCurrFaceIndex, bool parmValue);
    }
    public interface IImxFaceEnhancementOperation2
    {
        void AddFace(double p0, double p1, double p2, double p3);
        object GetFaceFeaturePoints(int i);
        void RemoveFace(int parmValue);
    }
}
