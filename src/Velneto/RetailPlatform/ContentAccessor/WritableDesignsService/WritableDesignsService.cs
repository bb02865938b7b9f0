namespace Velneto.RetailPlatform.ContentAccessor.WritableDesignsService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WritableDesignsServiceClient : System.ServiceModel.ClientBase<IWritableDesignsService>, IWritableDesignsServiceClient, IWritableDesignsService {
        // the service at the address of the settings (ContentServiceClient\WritableDesignsServiceAddress), net.tcp as the
        // host's endpoint: under Mono no config endpoint of this contract works (its ConfigurationName is looked up as a type)
        public WritableDesignsServiceClient() : 
                base(new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None), new System.ServiceModel.EndpointAddress(Velneto.RetailPlatform.Config.Cfg.GetString("ContentServiceClient", "WritableDesignsServiceAddress"))) {
        }

        public WritableDesignsServiceClient(string endpointConfigurationName)  : 
                base(endpointConfigurationName) {
        }

        public WritableDesignsServiceClient(string endpointConfigurationName, string remoteAddress)  : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public WritableDesignsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)  : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public WritableDesignsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)  : 
                base(binding, remoteAddress) {
        }

        public RenderWritableDesignResponse RenderWritableDesign(string submitterId, string contentID, int AssetGroup, Language language, string[] captions, float dpi) {
            return base.Channel.RenderWritableDesign(submitterId, contentID, AssetGroup, language, captions, dpi);
        }

        public RenderWritableDesignResponse RenderWritableDesign2(string dtmFilePath, string[] captions, float dpi) {
            return base.Channel.RenderWritableDesign2(dtmFilePath, captions, dpi);
        }
    }
}
