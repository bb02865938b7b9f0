using System;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.LabManager
{
    /// <summary>
    /// The lab manager's system profile setup screen (the profile of the station's lab and the transfer rate to the
    /// DLS; the screen is not in the first commit): its contract with the controller (FormSystemProfileSetupController).
    /// </summary>
    public static class FormSystemProfileSetup
    {
        public interface IFormSystemProfileSetupController
        {
            void Save();
            void Cancel();
            void EnteringForm();
            SystemProfileHelper.ProfileInfo GetProfileInfo(int index);
            SystemProfileHelper.ProfileInfo GetProfileInfo(String name);
            int NumProfiles { get; }
            String SelectedProfile { get; set; }
            int TransferRateToDLS { get; set; }
        }
    }
}
