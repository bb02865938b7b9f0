// Stand-in for the part of the Internet Explorer browser COM type library (SHDocVw) that the embedded interop
// types in 072_Source lack: the NavigateError event delegate.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);
}
