using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// The base of the PM kiosk's receipt block builders: line handlers over the kiosk's receipt data, found under
    /// the keys of <see cref="BlockBuilderHelper"/>.
    /// </summary>
    public abstract class KioskBlockBuilder : LineHandlerBlockBuilderBase
    {
        protected KioskBlockBuilder()
        {
        }

        /// <summary>The block builder's log.</summary>
        protected Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get { return m_EventLogger; }
        }
    }
}
