using System;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.PersistentDataStructures;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.LifePics {
    // The main interface of the LifePicsAgent        
    public class LifePicsAgent : IExternalInterfaceAgent {
        // Implementation where all the real logic is done
        private LifePicsOrderExporter m_exporter;
        private LifePicsWebDiagnostics m_diagnostics;
 
        public LifePicsAgent()
        {
            m_exporter = new LifePicsOrderExporter();
            m_diagnostics = new LifePicsWebDiagnostics();
        }

        // Should allow configuration of the Agent
        public IConfiguration Configuration {
            get { return LifePicsConfigData.Instance; }
        }

        // Should allow customer registration
        public IDeviceRegistration DeviceRegistration {
            get { throw new Exception("Not implemented!"); }
        }

        // might be used to find out what state the orderExportManager is in
        public IOrderExportDiagnostics OrderExportDiagnostics {
            get { return m_diagnostics; }
        }

        // Should allow Order exporter calls
        public IOrderExporter OrderExporter {
            get { return m_exporter; }
        }

        // This is called to specify the levels of external agent support available
        public SupportedFeatures SupportedFeatures {
            get { return SupportedFeatures.OrderEntry; }
        }
    }
}
