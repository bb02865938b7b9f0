/*
 * Holds two flags for one named destination, available and enabled, on each of two sides: local
 * and host. The combined checks OR the two sides, and the enable methods leave exactly one side
 * enabled.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class ButtonInfo
    {
        public bool LocalIsEnabled;
        public bool HostIsEnabled;
        public bool LocalAvailable;
        public bool HostAvailable;
        public string _destinationName = "";

        public ButtonInfo(string name)
        {
            this._destinationName = name;
        }

        public bool IsEnabled()
        {
            return this.LocalIsEnabled || this.HostIsEnabled;
        }

        public bool IsAvailable()
        {
            return this.LocalAvailable || this.HostAvailable;
        }

        public bool IsHostEnabled()
        {
            return this.HostIsEnabled;
        }

        public bool IsLocalEnabled()
        {
            return this.LocalIsEnabled;
        }

        /// <summary>
        /// Also clears the local side, so after either enable call exactly one side is enabled and
        /// IsEnabled returns true.
        /// </summary>
        public void EnableHost()
        {
            this.LocalIsEnabled = false;
            this.HostIsEnabled = true;
        }

        public void EnableLocal()
        {
            this.LocalIsEnabled = true;
            this.HostIsEnabled = false;
        }

        /// <summary>
        /// Builds one line that shows available/enabled for each side, for example "Tray
        /// local=True/False host=True/True".
        /// </summary>
        public string Print()
        {
            return string.Concat(new object[] {
                this._destinationName,
                " local=", this.LocalAvailable, "/", this.LocalIsEnabled,
                " host=", this.HostAvailable, "/", this.HostIsEnabled
            });
        }
    }
}
