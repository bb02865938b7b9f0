// Stand-in for the maker's imaging engine COM library IMXIMAGECHAINHOLDERLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXIMAGECHAINHOLDERLib
{
    /// <summary>
    /// The engine's co-creator: it makes the file reader stand-in for "FileReader.FileReader", and for an engine node's
    /// progid the stand-in class of that name in stubs/ (the Transforms settings name them, e.g.
    /// "IMXNOPOPERATIONCTRLLib.ImxNopOperationClass", or "ImxNopOperation.ImxNopOperation", the nop node's own progid), and
    /// the crop calculator for "EpxCropCalculator.EpxCropCalculator"; any other progid makes nothing.
    /// </summary>
    public class CEpxCoCreatorClass : global::EpxCoCreator.IEpxCoCreator
    {
        public object CreateObj(string progid)
        {
            if (progid == "FileReader.FileReader")
                return new global::FileReaderLib.FileReaderStandIn();
            if (progid == "ImxNopOperation.ImxNopOperation")
                return new global::IMXNOPOPERATIONCTRLLib.ImxNopOperationClass();
            if (progid == "EpxCropCalculator.EpxCropCalculator")
                return new global::EPXCROPCALCULATORLib.EpxCropCalculatorClass();
            System.Type standIn = string.IsNullOrEmpty(progid) ? null : System.Type.GetType(progid);
            return standIn == null ? null : System.Activator.CreateInstance(standIn);
        }
    }
    public interface IImxImgChain2
    {
        object FindElement(string mTransformName);
        object GetChain();
        object LookupControl(string imageSrc);
        void SetChain(object chain);
    }
    public interface IImxImgChain3
    {
        object BytearrayToChain(object byteArray);
        object ChainToBytearray(object imxChain);
    }
    public class ImxImgChainClass : global::IMXIMAGECHAINHOLDERLib.IImxImgChain3
    {
        public object BytearrayToChain(object byteArray) { return default; }
        public object ChainToBytearray(object imxChain) { return default; }
    }
    public enum ImxNewSizeMode { }
}
