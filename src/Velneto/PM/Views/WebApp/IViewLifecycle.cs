using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The lifecycle notifications of a view.
    /// </summary>
    public interface IViewLifecycle
    {
        ViewChange ViewInitializing();

        void ViewActivated();

        void ViewReactived();

        void ViewSuspended();

        void ViewRemoved();

        void FormDisposing();
    }
}
