/*
 * Separate contract for removing a named view from a navigator.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IViewManager2
    {
        void RemoveView(string viewName, Navigator navigator);
    }
}
