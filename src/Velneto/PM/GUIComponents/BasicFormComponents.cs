using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The base of the XL screens' WPF containers (the collage layout menu, the input button selection), and the
    /// placeholder of a screen's common parts where a container places it.
    /// </summary>
    public class BasicFormComponents : UserControl
    {
    }
}
