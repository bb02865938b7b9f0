/*
 * Controller for the network-config view, whose one piece of data, Output, is the text printed by
 * ipconfig /all, gathered fresh on every read.
 */
namespace Velneto.PM.Views.Network
{
    using System.Diagnostics;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// Summary description for FormSetupNetworkViewConfig.
    /// </summary>
    public class FormSetupNetworkViewConfigController : SetupKioskFormController, FormSetupNetworkViewConfig.IController
    {
        #region Constructor
        private LoggingHelper _logger;
        public FormSetupNetworkViewConfigController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper( "FormSetupNetworkViewConfigController" );            
        }
        #endregion        


        #region SetupKioskFormController overrides
        /// <summary>
        /// Nothing needs preparing on entry, since Output gathers its data on demand.
        /// </summary>
        public virtual void EnteringForm()
        {
            
        }


        public string Output
        {
            get 
            {
                Process p = new Process();
                // Shell execute must be off for standard output redirection to work.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = "ipconfig.exe";
                p.StartInfo.Arguments = "/all";
                p.StartInfo.CreateNoWindow = true;
                p.Start();

                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full pipe while this thread waits for it to exit.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();                

                return output; 
            }
        }
        #endregion             
    }
}
