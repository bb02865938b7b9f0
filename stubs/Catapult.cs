// Stand-in for the Catapult (RBM remote management) licensing client: no Catapult server here, every command is refused.
using System;

namespace Velneto.RetailPlatform.RBMSupport
{
    public delegate void ConnectionHandler(object controller, ConnectionEventArgs info);

    public class ConnectionEventArgs : EventArgs
    {
        public int resultCode;

        public ConnectionEventArgs(int resultCode)
        {
            this.resultCode = resultCode;
        }
    }

    public class CatapultConnectionThread
    {
        public const string CMD_PRELICENSE = "prelicense";
        public const string CMD_LICENSE = "license";
        public const string CMD_DEACTIVATE = "deactivate";
        public const string CMD_TEST_CONNECTION = "testconnection";

        public event ConnectionHandler ConnectionStatus;

        public void setHostName(string host) { }
        public void setHostPort(string port) { }
        public void setCountryCode(string countryCode) { }
        public void setKNumber(string kNumber) { }
        public void setCommand(string command) { }

        // No server answers: the command ends with "cannot connect to the server".
        public void Start()
        {
            ConnectionHandler handler = ConnectionStatus;
            if (handler != null)
                handler(this, new ConnectionEventArgs(RBMHelper.CAT_ERROR_SVR_CONNECT));
        }

        public string getRetailerBannerName() { return null; }
        public string getRetailerStoreID() { return null; }
    }
}
