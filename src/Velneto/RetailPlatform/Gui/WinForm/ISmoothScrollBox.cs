using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Raised by the smooth scroll box when a row is clicked.
    /// </summary>
    public delegate void ClickEventHandler(int rownum);

    /// <summary>
    /// Raised by the smooth scroll box when it has scrolled to a row.
    /// </summary>
    public delegate void ScrollEventHandler(int rownum);

    /// <summary>
    /// Hands a rendered image back to the control it was rendered for.
    /// </summary>
    public delegate void IProvideIRenderablesReadyHandler(Image img, Control control, int controlnum, int imagenum);

    /// <summary>
    /// The rows of a smooth scroll box as its hosts use them.
    /// </summary>
    public interface ISmoothScrollBox
    {
        event ClickEventHandler ClickEvent;
        event ScrollEventHandler ScrollEvent;

        int NumberOfRows { get; }

        void AddControls(ArrayList list);
        void AddControls(ArrayList list, int requestedplace);
        void AddControls(ArrayList list, int requestedplace, IProvideIRenderables Irender);
        void AddPsuedoControls(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider);
        void AddPsuedoControls(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender);
        void RemoveAllRows();
        void RemoveAllRows(bool dispose);
        void ScrollUntilRowAtTop(int row);
        void CancelAllRenderRequests();
        void FlushRender(int rownum, int controlnum, int rendernum);
    }

    /// <summary>
    /// Creates the controls of the pseudo rows of a smooth scroll box when they scroll into view,
    /// and takes them back when they leave it.
    /// </summary>
    public interface IProvideScrollingControls
    {
        Control GetControl(int controlnum);
        void DoneWithControl(Control control, int controlnum);
    }

    /// <summary>
    /// Supplies the renderables of the controls of a smooth scroll box and takes the rendered images.
    /// </summary>
    public interface IProvideIRenderables
    {
        int NumberofRenders(Control control, int controlnum);
        IRenderable ImageRenderable(Control control, int controlnum, int imagenum);
        int MaxDimension(Control control, int controlnum, int imagenum);
        void ImageReady(Image img, Control control, int controlnum, int imagenum);
    }

    /// <summary>
    /// Chooses the input resolution of each render.
    /// </summary>
    public interface IProvideIRenderables2 : IProvideIRenderables
    {
        ImageSize ImageSize(Control control, int controlnum, int imagenum);
    }

    /// <summary>
    /// Tells whether the renders of a control are queued in the order of the controls.
    /// </summary>
    public interface IProvideIRenderables3 : IProvideIRenderables2
    {
        bool RenderImagesByControl(Control control, int controlnum);
    }

    /// <summary>
    /// Limits the renders queued at once.
    /// </summary>
    public interface IProvideIRenderables4 : IProvideIRenderables3
    {
        int NumOutstandingRendersToQueue();
    }
}
