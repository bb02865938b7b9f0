using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WebBrowser
{
    public interface IViewLifecycle
    {
        /// <summary>
        /// Called before the view is displayed for the first time.  
        /// </summary>
        ViewChange ViewInitializing();

        /// <summary>
        /// Called when view is being shown. 
        /// </summary>
        void ViewActivated();

        void ViewReactived();

        void ViewSuspended();

        void ViewRemoved();

        /// <summary>
        /// Called after the view to close.  
        /// </summary>
        void FormDisposing();

    }
}
