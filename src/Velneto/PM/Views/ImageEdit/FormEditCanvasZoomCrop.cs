namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The canvas zoom and crop view's contract with its controller (FormEditCanvasZoomCropController). The view itself
    /// is not in the code base and nothing calls the controller through the contract, so it names no members.
    /// </summary>
    public static class FormEditCanvasZoomCrop
    {
        public interface IController
        {
        }
    }
}
