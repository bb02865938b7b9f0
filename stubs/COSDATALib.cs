// Stand-in for the maker's COSDATALib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace COSDATALib
{
    public class COSOrderClass
    {
    }
    public interface IEKCCOSConsumerInfo
    {
        string ConsumerID { get; set; }
    }
    public interface IEKCCOSOrder
    {
        object ConsumerInfo { get; set; }
        object VendorInfo { get; set; }
    }
    public interface IEKCCOSVendorInfo
    {
        string VendorOrderNumber { get; set; }
    }
}
