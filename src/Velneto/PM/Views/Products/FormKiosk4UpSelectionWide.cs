/*
 * Wide-layout variant of the four-up selection form. Its constructor moves and resizes the four
 * inherited buttons into a two-by-two grid. Going back first asks the customer to confirm that
 * unsaved changes may be lost.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Products
{
    public class FormKiosk4UpSelectionWide : FormKiosk4UpSelection

	{
		#region Construction
        public FormKiosk4UpSelectionWide(ViewSettings viewSettings)
			: base(viewSettings)
		{
            // Buttons 1 and 2 share the top row at y=173 and buttons 3 and 4 the lower row at
            // y=516; all four are 353 by 116, with left columns at x=28 and x=441.
            this.button1.Location = new Point(28, 173);
            this.button1.Size = new Size(353, 116);
            this.button2.Location = new Point(441, 173);
            this.button2.Size = new Size(353, 116);
            this.button3.Location = new Point(28, 516);
            this.button3.Size = new Size(353, 116);
            this.button4.Location = new Point(441, 516);
            this.button4.Size = new Size(353, 116);

		}
		#endregion

        #region Imports

        #endregion

        protected override bool VerifyPrevious()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            messageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = (Form)this;
            messageBox.ShowDialog();
            // Only the second button (index 1, keyed to Continue) confirms going back; Cancel or
            // any other result returns false and keeps the customer here.
            return (messageBox.ButtonPressed == 1);


        }
	}
}
