/*
 * Declares the contract the colour-adjust form expects from its controller: defaults, min/max
 * limits and current values for five settings, load and save calls, and a changes flag.
 */
namespace Velneto.PM.Views.Printer
{
    public partial class FormSetupPrinterColorAdjust
    {
        public interface IController
        {
            void EnteringForm();
            int defRed { get; }
            int defGreen { get; }
            int defBlue { get; }
            int defBright { get; }
            int defContrast { get; }
            int maxRed { get; }
            int minRed { get; }
            int maxGreen { get; }
            int minGreen { get; }
            int maxBlue { get; }
            int minBlue { get; }
            int maxBright { get; }
            int minBright { get; }
            int maxContrast { get; }
            int minContrast { get; }
            int adjustRed { get; set; }
            int adjustGreen { get; set; }
            int adjustBlue { get; set; }
            int adjustBright { get; set; }
            int adjustContrast { get; set; }
            void getData();
            void setData();
            /// <summary>
            /// Set to true by the form after each real step or reset; PromptForVerify reads it.
            /// </summary>
            bool ChangesMade { get; set; }
        }
    }
}
