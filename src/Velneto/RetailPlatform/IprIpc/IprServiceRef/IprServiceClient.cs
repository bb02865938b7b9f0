/*
 * Forwards each IIprService operation unchanged to the WCF channel of a named-pipe client, and
 * every call names its target device in iprDevice. The endpoint address is read from configuration
 * in the constructor, with a local named-pipe address as the fallback. The binding is built in
 * code, so configuration can change only the address. Operations that return a Stream rely on the
 * streamed-response mode and the raised message size limit set in ServiceBinding. Opening, closing
 * and fault state of the channel come from ClientBase.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.IprIpc.IprServiceRef
{
    /// <summary>
    /// The client of the IprIpc service (IIprService), which runs the internet photo connectors in their own process on
    /// this machine. Its address comes from the setting IprIpc\Client "ServiceAddress" (by default a named pipe on this
    /// machine); each call goes to the service's channel.
    /// </summary>
    public partial class IprServiceClient : ClientBase<IIprService>, IIprService
    {
        /// <summary>
        /// Configuration key whose ServiceAddress value gives the endpoint address.
        /// </summary>
        private const string _CFG_KEY = @"IprIpc\Client";

        /// <summary>
        /// The address is read again for each new client, so a changed ServiceAddress applies to
        /// clients created afterwards.
        /// </summary>
        public IprServiceClient()
            : base(ServiceBinding(), new EndpointAddress(Cfg.GetString(_CFG_KEY, "ServiceAddress", "net.pipe://localhost/IprIpcService")))
        {
        }

        /// <summary>
        /// A new binding is built per client; nothing in it comes from configuration.
        /// </summary>
        private static Binding ServiceBinding()
        {
            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            // StreamedResponse lets replies, above all the Stream-returning operations, reach the
            // caller without being buffered whole, while requests stay buffered.
            binding.TransferMode = TransferMode.StreamedResponse;
            // int.MaxValue lifts the default 65,536-byte limit on received messages, so large
            // album, contact or photo replies are not rejected.
            binding.MaxReceivedMessageSize = int.MaxValue;
            return binding;
        }

        /// <summary>
        /// Each forwarder passes its arguments unchanged to the channel; a service fault or a
        /// broken pipe surfaces as a WCF exception from this call rather than inside the returned
        /// Response.
        /// </summary>
        public Velneto.RetailPlatform.IprIpc.Response GetConnector(string iprDevice, string typeString, string[][] constructorArgs)
        {
            return base.Channel.GetConnector(iprDevice, typeString, constructorArgs);
        }

        public Velneto.RetailPlatform.IprIpc.Response SetCfgBaseKey(string iprDevice, string cfgKey)
        {
            return base.Channel.SetCfgBaseKey(iprDevice, cfgKey);
        }

        public Velneto.RetailPlatform.IprIpc.Response SetCfgBaseKeySettings(string iprDevice, string cfgKey)
        {
            return base.Channel.SetCfgBaseKeySettings(iprDevice, cfgKey);
        }

        public Velneto.RetailPlatform.IprIpc.Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication> GetAuthenticationMethod(string iprDevice)
        {
            return base.Channel.GetAuthenticationMethod(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string[]> GetCachedCookieURLs(string iprDevice)
        {
            return base.Channel.GetCachedCookieURLs(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string> GetCurrentUserID(string iprDevice)
        {
            return base.Channel.GetCurrentUserID(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<bool> GetDeleteCachedCookies(string iprDevice)
        {
            return base.Channel.GetDeleteCachedCookies(iprDevice);
        }

        /// <summary>
        /// iprState travels through the service contract, so its runtime type must be one the
        /// contract's serializer can handle.
        /// </summary>
        public Velneto.RetailPlatform.IprIpc.Response SetState(string iprDevice, object iprState)
        {
            return base.Channel.SetState(iprDevice, iprState);
        }

        public Velneto.RetailPlatform.IprIpc.Response<ResponseData> Login(string iprDevice)
        {
            return base.Channel.Login(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<ResponseData> Logout(string iprDevice)
        {
            return base.Channel.Logout(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response SetStateData(string iprDevice, string[][] pairs)
        {
            return base.Channel.SetStateData(iprDevice, pairs);
        }

        public Velneto.RetailPlatform.IprIpc.Response ClearState(string iprDevice)
        {
            return base.Channel.ClearState(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<bool> MethodExists(string iprDevice, string methodName)
        {
            return base.Channel.MethodExists(iprDevice, methodName);
        }

        public Velneto.RetailPlatform.IprIpc.Response RemoveStateDatas(string iprDevice, string[] keys)
        {
            return base.Channel.RemoveStateDatas(iprDevice, keys);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string> GetStateData(string iprDevice, string key)
        {
            return base.Channel.GetStateData(iprDevice, key);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string> GetAuthenticationURL(string iprDevice)
        {
            return base.Channel.GetAuthenticationURL(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string> GetUserAgent(string iprDevice)
        {
            return base.Channel.GetUserAgent(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<string> GetWebBrowserType(string iprDevice)
        {
            return base.Channel.GetWebBrowserType(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response PreAuthentication(string iprDevice)
        {
            return base.Channel.PreAuthentication(iprDevice);
        }

        /// <summary>
        /// The returned Stream is read from the pipe as data arrives; the caller should dispose it
        /// to finish the reply and release the channel.
        /// </summary>
        public System.IO.Stream AuthenticationEnded(string iprDevice, string navigationUrl)
        {
            return base.Channel.AuthenticationEnded(iprDevice, navigationUrl);
        }

        public Velneto.RetailPlatform.IprIpc.Response PostAuthentication(string iprDevice)
        {
            return base.Channel.PostAuthentication(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<bool> GetIsGetContactsAvailable(string iprDevice)
        {
            return base.Channel.GetIsGetContactsAvailable(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<bool> GetIsStatusUpdateAvailable(string iprDevice)
        {
            return base.Channel.GetIsStatusUpdateAvailable(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<ResponseData> CreateAlbum(string iprDevice)
        {
            return base.Channel.CreateAlbum(iprDevice);
        }

        public System.IO.Stream GetContacts(string iprDevice)
        {
            return base.Channel.GetContacts(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<ResponseData> PostPhoto(string iprDevice)
        {
            return base.Channel.PostPhoto(iprDevice);
        }

        public Velneto.RetailPlatform.IprIpc.Response<ResponseData> PostStatusUpdate(string iprDevice)
        {
            return base.Channel.PostStatusUpdate(iprDevice);
        }

        public System.IO.Stream GetAlbums(string iprDevice, int entryIndex)
        {
            return base.Channel.GetAlbums(iprDevice, entryIndex);
        }

        public System.IO.Stream GetAlbumsForUser(string iprDevice, string userId, int entryIndex)
        {
            return base.Channel.GetAlbumsForUser(iprDevice, userId, entryIndex);
        }

        /// <summary>
        /// The album is serialized by value; changes the service makes to it don't come back into
        /// the caller's object.
        /// </summary>
        public System.IO.Stream AddPhotosToAlbum(string iprDevice, int entryIndex, Velneto.RetailPlatform.IprIpc.PhotoAlbum album)
        {
            return base.Channel.AddPhotosToAlbum(iprDevice, entryIndex, album);
        }

        public System.IO.Stream AddPhotosToAlbums(string iprDevice, int entryIndex, Velneto.RetailPlatform.IprIpc.PhotoAlbum[] albums)
        {
            return base.Channel.AddPhotosToAlbums(iprDevice, entryIndex, albums);
        }
    }
}
