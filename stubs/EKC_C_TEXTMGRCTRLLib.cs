// Stand-in for the maker's EKC_C_TEXTMGRCTRLLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EKC_C_TEXTMGRCTRLLib
{
    public interface ITextMgrCtrl
    {
        string Language { get; set; }
        string LoadString(string strAlarmMessageKey);
        void OpenDataBase(string strDB);
    }
    public class TextMgrCtrlClass : global::EKC_C_TEXTMGRCTRLLib.ITextMgrCtrl
    {
        public string Language { get; set; }
        public string LoadString(string strAlarmMessageKey) { return default; }
        public void OpenDataBase(string strDB) { }
    }
}
