// Stand-in for the maker's imaging engine COM library IMXIMAGECHAINHOLDERLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXIMAGECHAINHOLDERLib
{
    /// <summary>The engine's co-creator: it makes the file reader stand-in for "FileReader.FileReader" and no engine node.</summary>
    public class CEpxCoCreatorClass : global::EpxCoCreator.IEpxCoCreator
    {
        public object CreateObj(string progid)
        {
            return progid == "FileReader.FileReader" ? new global::FileReaderLib.FileReaderStandIn() : null;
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
