// Stand-in for the maker's EKCGENERICINFOLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EKCGENERICINFOLib
{
    public class EKCGenericInfoClass : global::EKCGENERICINFOLib.IEKCGenericInfo
    {
        public object GetValue(string p0) { return default; }
        public void SetValue(string p0, dynamic objCOSOrder) { }
    }
    public interface IEKCGenericInfo
    {
        object GetValue(string p0);
        void SetValue(string p0, dynamic objCOSOrder);
    }
    public interface IEKCGenericOutputRendition2
    {
        global::EKCGENERICINFOLib.EKCGenericInfoClass OutputInfo { get; set; }
    }
}
