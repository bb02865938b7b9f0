using System;
using Microsoft.Win32;

namespace Velneto.RetailPlatform.WindowsPcManager
{
    /// <summary>
    /// The Windows side of the kiosk PC: here, the auto-login account's password that Windows keeps
    /// under Winlogon (DefaultPassword), which tasks scheduled as that account need.
    /// </summary>
    public class WindowsPcManager
    {
        private const string WINLOGON_KEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        private const string DEFAULT_PASSWORD_VALUE = "DefaultPassword";

        /// <summary>
        /// The auto-login password, or "" when Windows has none.
        /// </summary>
        public string GetAutoLoginDefaultPassword()
        {
            using (RegistryKey winlogon = Registry.LocalMachine.OpenSubKey(WINLOGON_KEY))
            {
                if (winlogon == null)
                {
                    return "";
                }
                return winlogon.GetValue(DEFAULT_PASSWORD_VALUE, "") as string ?? "";
            }
        }
    }
}
