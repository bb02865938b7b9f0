// Stand-in for the parts of the maker's CD-writer COM type library (PHYSICALCDOUTPUTLib, 146) that its interop files lack:
// the coclass interface, the callback events interface and the coclass's events, and the DASC_WRITE_INFO typedef (its layout
// is not in the tree; no code fills one). No CD is written.
using System.Runtime.InteropServices;

namespace PHYSICALCDOUTPUTLib
{
    public struct DASC_WRITE_INFO
    {
    }

    [ComVisible(false), ComEventInterface(typeof(IDascCallback), typeof(IDascCallback_SinkHelper))]
    public interface IDascCallback_Event
    {
        event IDascCallback_DascOutputProgressEventHandler DascOutputProgress;
        event IDascCallback_DascOutputErrorEventHandler DascOutputError;
    }

    [ComImport, Guid("42876811-360C-11D3-80AF-0060082E14B2"), CoClass(typeof(DascPhysicalCDOutputClass))]
    public interface DascPhysicalCDOutput : IDascObject, IDascCallback_Event
    {
    }

    public partial class DascPhysicalCDOutputClass
    {
        public virtual extern event IDascCallback_DascOutputProgressEventHandler DascOutputProgress;
        public virtual extern event IDascCallback_DascOutputErrorEventHandler DascOutputError;
    }
}
