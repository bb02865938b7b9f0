/*
 * Constructs the image cell: lays out its controls, then creates the timer that blinks the
 * please-wait label every 250 ms.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
    public partial class InstructionsImageCellXL : KioskUserControlBase
    {
        public InstructionsImageCellXL()
        {
            InitializeComponent();
            // The DisplayedImage setter starts and stops this timer without a null check, so it
            // must exist before that setter is used.
            _pleasewaittimer = new Timer();
            _pleasewaittimer.Tick += new EventHandler(_pleaseWaitTimer_Tick);
            _pleasewaittimer.Interval = 250;
        }
    }
}
