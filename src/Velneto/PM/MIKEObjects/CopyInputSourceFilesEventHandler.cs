/*
 * Handler signature for IInputSourceMgmt.OnCopyInputSourceFilesEvent, which passes
 * CopyInputSourceFilesEventArgs.
 */
namespace Velneto.PM.MIKEObjects
{
    public delegate void CopyInputSourceFilesEventHandler(object sender, CopyInputSourceFilesEventArgs args);
}
