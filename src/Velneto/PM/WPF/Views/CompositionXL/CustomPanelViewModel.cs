namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The custom panel ("Custom Panel" content class) the content based composition composes.
    /// </summary>
    public class CustomPanelViewModel
    {
    }
}
