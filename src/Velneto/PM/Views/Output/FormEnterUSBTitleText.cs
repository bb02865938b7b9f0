using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Drawn view class for prompting the user for text overlay strings
    /// </summary>
    public class FormEnterUSBTitleText : KioskFormBase
    {
        #region Private parts

        private FormEnterUSBTitleText.IController MyController
        {
            get { return this.Controller as FormEnterUSBTitleText.IController; }
        }
        #endregion
        public interface IController
        {
            void EnteringForm();

            string[] USBTitleText { get; set; }

        }
        public FormEnterUSBTitleText()
        {

        }
    }
}
