using System;
using System.Text;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class ClaimOnlineOrderAppController : ApplicationControllerBase
    {
        public ClaimOnlineOrderAppController()
            : base()
        {
        }  // ClaimOnlineOrderAppController()



        #region public override methods
        /// <summary>
        /// Provides information about configuration settings.  If the specified <paramref name="valName"/>
        /// is null or an empty string, an <see cref="ArgumentNullException"/> is thrown.  If the controller
        /// doesn't handle the pattern, the request is deferred to the base class' implementation.  
        /// </summary>
        /// <param name="valName">the setting name or pattern for which information is being requested</param>
        /// <returns>the requested setting</returns>
        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    case @"BrandingSuffix":
                        return "";
                    default:
                        return base[valName];
                }
            }
        }   // this

        protected override string OnRampEnhanceMode
        {
            get
            {
                string onRampEnhancedMode = null;

                try
                {
                    onRampEnhancedMode = Velneto.RetailPlatform.Config.Cfg.GetString("CRIBSettingsPrivate", "OnRampEnhanceMode", null);
                }
                catch (Exception)
                {
                }
                if ( (null == onRampEnhancedMode) || (onRampEnhancedMode.Length == 0))
                {
                    onRampEnhancedMode = base.OnRampEnhanceMode;
                }

                return onRampEnhancedMode;
            }

        }
        #endregion public override methods

    }   // class ClaimOnlineOrderAppController
}
