/*
 * Bundles a configuration object, an order exporter and a device manager built around that
 * exporter into one agent, and reports order transmission as the feature it supports. The same
 * device manager object serves both device registration and order export diagnostics, so these two
 * views share its state.
 */
using System;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.SOLRINEX
{
    public class VelnetoZenriTia : MarshalByRefObject, IExternalInterfaceAgent
    {
        private SOLRINEXConfiguration m_config;
        private SOLRINEXOrderExporter m_exporter;
        private SOLRINEXDeviceManager m_devMgr;

        public VelnetoZenriTia()
        {
            m_config = SOLRINEXConfiguration.Instance;
            m_exporter = new SOLRINEXOrderExporter();
            // The device manager is handed the exporter created on the line above, so the exporter
            // must be built first.
            m_devMgr = new SOLRINEXDeviceManager( m_exporter );
        }

        #region IExternalInterfaceAgent Members

        public IConfiguration Configuration
        {
            get
            {
                return m_config;
            }
        }

        public IDeviceRegistration DeviceRegistration
        {
            get
            {
                return m_devMgr;
            }
        }

        public IOrderExportDiagnostics OrderExportDiagnostics
        {
            get
            {
                return m_devMgr;
            }
        }

        public IOrderExporter OrderExporter
        {
            get
            {
                return m_exporter;
            }
        }

        public SupportedFeatures SupportedFeatures
        {
            get
            {
                // This is a fixed value and is not read from the configuration.
                return SupportedFeatures.OrderTransmit;
            }
        }

        #endregion

        #region MarshalByRefObject Members

        // Ensure that the remoting infrastructure will keep this object alive indefinitely.
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
