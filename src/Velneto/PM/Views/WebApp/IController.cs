namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// A basic controller.
    /// </summary>
    public interface IController
    {
        void ViewActivated();
    }
}
