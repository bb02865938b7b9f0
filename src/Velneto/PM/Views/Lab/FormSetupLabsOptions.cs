using System;

namespace Velneto.PM.Views.Lab
{
    /// <summary>
    /// The setup screen of the lab options (type of service, order release, order summary, print finish, white border;
    /// the screen is not in the first commit): its contract with the controller (FormSetupBtcLabsOptionsController).
    /// </summary>
    public static class FormSetupLabsOptions
    {
        public interface IController
        {
            void EnteringForm();
            String getLabOptionTypeOfService();
            bool getLabOptionPromoteVelneto();
            String getLabOptionOrderRelease();
            bool getLabOptionEnableOrderSummary();
            bool getLabOptionDisplayFinishMessage();
            bool getLabOptionPrintFinishEnabled();
            String getLabOptionPrintFinish();
            bool getLabOptionWhiteBorderEnabled();
            String getLabOptionWhiteBorder();
            int getLabOptionReleaseHours();
            int getLabOptionReleaseMinutes();
            void setLabOptionTypeOfService(String newVal);
            void setLabOptionPromoteVelneto(bool newVal);
            void setLabOptionOrderRelease(String newVal);
            void setLabOptionEnableOrderSummary(bool newVal);
            void setLabOptionDisplayFinishMessage(bool newVal);
            void setLabOptionPrintFinish(String newVal);
            void setLabOptionWhiteBorder(String newVal);
            void setLabOptionReleaseHours(int newVal);
            void setLabOptionReleaseMinutes(int newVal);
            int getMinNumberLabOptionReleaseHours();
            int getMaxNumberLabOptionReleaseHours();
            int getMinNumberLabOptionReleaseMinutes();
            int getMaxNumberLabOptionReleaseMinutes();
            bool saveAllSettings();
            bool ChangesMade { get; }
        }
    }
}
