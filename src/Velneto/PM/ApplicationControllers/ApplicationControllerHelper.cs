/*
 * Shares one set of batch configuration, business-object factory and service print objects across
 * application controllers, all created on the first read of Instance.
 */
using System;
using Velneto.PM.AppObjects;
using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// The sealed singleton helper class used by ApplicationController
    /// </summary>
    [CLSCompliant(false)]
    public sealed class ApplicationControllerHelper
    {
        #region singleton access
        private ApplicationControllerHelper()
        {
            BatchConfigurationHelper = new BatchConfigurationHelper();
            BOFactory = new BOFactory();
            ServicePrintCollection = new ServicePrintCollection();
            // The collection is initialized inside the constructor, so callers reaching it through
            // Instance find it already set up.
            ServicePrintCollection.Initialize();
        }

        public static ApplicationControllerHelper Instance => _lazy.Value;

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the private constructor once, even
        /// when several threads first read Instance at the same time.
        /// </summary>
        private static readonly Lazy<ApplicationControllerHelper> _lazy = new Lazy<ApplicationControllerHelper>(() => new ApplicationControllerHelper());

        #endregion

        public BatchConfigurationHelper BatchConfigurationHelper { get; }
        public IBOFactory BOFactory { get; }

        // collections
        public ServicePrintCollection ServicePrintCollection { get; }
    }
}
