using System;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// Event arguments used when a password is supplied
    /// </summary>
    public class PasswordEventArgs : EventArgs
    {
        /// <summary>
        /// Password
        /// </summary>
        public string Password { get; set; }
    }
}
