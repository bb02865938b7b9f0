namespace Velneto.PM.DeviceControllers
{
    /// <summary>
    /// An input device button's controller that can skip the device's instructions and go straight to the thumbnails
    /// (the input select screens, 118 FormInputSelectXL/FormMobileInputSelectXL, continue with the first such device).
    /// </summary>
    public interface ISkipToThumbsControl
    {
        bool SkipToThumbsEnabled { get; }

        void HandleSkipToThumbsContinuation();
    }
}
