/*
 * Gives kiosk form controllers a lazily created logger, labelled by each subclass, and empty view
 * lifecycle hooks that subclasses override as needed.
 */
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.SOLROTIA.KioskMarketplace
{
    public abstract class BaseController : KioskFormController, IViewLifecycle
    {
        /// <summary>
        /// Each subclass supplies the name that labels its log entries.
        /// </summary>
        protected abstract string LoggingSource { get; }

        public BaseController(Navigator navigator)
            : base(navigator)
        {
        }

        private ILoggingHelper _log;
        /// <summary>
        /// The logger is built on first access, so the subclass's LoggingSource is read then and
        /// not during construction.
        /// </summary>
        protected ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper(LoggingSource);
                return _log;
            }
        }

        public virtual void ViewInitialize()
        {
        }

        public virtual void ViewActivated()
        {
        }

        public virtual void ViewRemoved()
        {
        }
    }
}
