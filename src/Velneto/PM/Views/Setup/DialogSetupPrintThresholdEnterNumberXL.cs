/*
 * Specializes the print limit number entry dialog for a print threshold, setting the minNumber and
 * maxNumber bounds from BasicSettings and supplying its own title key.
 */
using Velneto.PM.Views.Keyboards;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Drawing;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    public class DialogSetupPrintThresholdEnterNumberXL : DialogSetupPrintLimitEnterNumberXL
    {
        private BasicSettings helperClass;
        private LoggingHelper _logger = null;
        private IMediaSupport _mm = MediaSupport.Instance;
        public DialogSetupPrintThresholdEnterNumberXL()
        {
            _logger = new LoggingHelper("DialogSetupPrintThresholdEnterNumber");
            helperClass = new BasicSettings();
 
            // The lower bound comes from MinNumberPrintLimit and the upper bound is the configured
            // PrintLimit itself.
            this.minNumber = helperClass.MinNumberPrintLimit;
            this.maxNumber = helperClass.PrintLimit;
        }

        /// <summary>
        /// Lets the caller choose the upper bound, while the lower bound still comes from settings.
        /// </summary>
        public DialogSetupPrintThresholdEnterNumberXL(int maxNum)
        {
            _logger = new LoggingHelper("DialogSetupPrintThresholdEnterNumber");
            helperClass = new BasicSettings();
            this.minNumber = helperClass.MinNumberPrintLimit;
            this.maxNumber = maxNum;
        }

        public override string InitTitle()
        {
            // Replaces the base dialog's title with the threshold title key.
            return "DialogPrintThresholdLimit.Title";
        }

        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSetupPrintThresholdEnterNumberXL));
            // 
            // DialogSetupPrintThresholdEnterNumber
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(917, 946);
            this.Name = "DialogSetupPrintThresholdEnterNumberXL";
        }
        #endregion
    }
}
