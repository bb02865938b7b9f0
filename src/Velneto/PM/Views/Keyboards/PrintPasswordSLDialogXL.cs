/*
 * Numeric keypad dialog that fills its title from the controller's TitleText when it loads, then
 * clears the title's database key and raises and repaints the label.
 */
using System;
using System.Windows.Forms;

#region

using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.PM.Views.Keyboards
{
    public class PrintPasswordSLDialogXL : NumericKeyboardXL
    {
        public PrintPasswordSLDialogXL(ViewSettings settings)
            : base(settings)
        {
            Load += OnLoad;
        }

        public virtual void OnLoad(object source, EventArgs e)
        {
            var controller = Controller as PrintPasswordSLDialog.IController;
            _title.Text = controller.TitleText;
            _title.TextDatabaseKey = null;
            _title.BringToFront();
            // Update repaints the label at once instead of waiting for the next paint cycle.
            _title.Update();
        }
    }
}
