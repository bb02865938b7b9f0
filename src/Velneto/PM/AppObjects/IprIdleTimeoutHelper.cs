using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
    class IprIdleTimeoutHelper : IHelpControlIdleTimeouts
    {
        public IprIdleTimeoutHelper()
        {          
        }

        /// <summary>
        /// This property forces the timeout timer to recognize the idle timeout if any IPR is logged in.
        /// </summary>
        public bool UseMyTimeout
        {
            get { return IprStateInformation.AnyLoggedIn(); }           
        }
    }
}
