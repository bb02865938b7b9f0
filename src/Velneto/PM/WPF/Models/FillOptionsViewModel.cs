using System.Windows.Input;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// The fill options offered once the mini prints' pictures are picked: fill the prints automatically, or
    /// place the pictures oneself. Each option is the command of its button in the fill options dialog.
    /// </summary>
    public class FillOptionsViewModel
    {
        public ICommand AutoFillDialogCommand { get; set; }

        public ICommand FillMyselfDialogCommand { get; set; }
    }
}
