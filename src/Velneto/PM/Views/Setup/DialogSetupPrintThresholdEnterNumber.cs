/*
 * Number-entry dialog for the print threshold that reuses the print-limit entry dialog, changing
 * only its bounds and its title key. Both constructors take the lower bound from
 * BasicSettings.MinNumberPrintLimit. The upper bound is either the configured print limit or a
 * value the caller supplies.
 */
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class DialogSetupPrintThresholdEnterNumber : DialogSetupPrintLimitEnterNumber 
    {
        private BasicSettings helperClass;
        private LoggingHelper _logger;
        IMediaSupport _mm = MediaSupport.Instance;
        public DialogSetupPrintThresholdEnterNumber() : base() 
        {
                _logger = new LoggingHelper("DialogSetupPrintThresholdEnterNumber");
                helperClass = new BasicSettings();
                this.minNumber = helperClass.MinNumberPrintLimit;
                // Without an argument, the range is MinNumberPrintLimit..PrintLimit, read once
                // when the dialog is built.
                this.maxNumber = helperClass.PrintLimit;
        }

        public DialogSetupPrintThresholdEnterNumber(int maxNum)
            : base()
        {
            _logger = new LoggingHelper("DialogSetupPrintThresholdEnterNumber");
            helperClass = new BasicSettings();
            this.minNumber = helperClass.MinNumberPrintLimit;
            // The caller's maximum replaces PrintLimit as the ceiling, while the minimum still
            // comes from BasicSettings.
            this.maxNumber = maxNum;
        }

        public override string InitTitle()
        {
            return "DialogPrintThresholdLimit.Title";
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSetupPrintThresholdEnterNumber));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(600, 566);
            this.Name = "DialogSetupPrintThresholdEnterNumber";
        }
        #endregion
    }
}
