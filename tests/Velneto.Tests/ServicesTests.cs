/*
 * Tests the RetailPlatform's Net2Retail web service requests, their queue manager, the monitoring
 * service, the content accessor with its creatives, the royalty helper, the content service
 * filters and the module manager. Most tests run their body in a new AppDomain whose SYSTEMBASE
 * points at a temporary folder, write the config files the platform reads, and then drive internal
 * platform types by reflection. A SoapStandIn on the loopback address answers each POST with a
 * canned reply picked by the request element's local name, and records each body so the test can
 * check what was sent. Run catches any exception inside the domain and stores its text as domain
 * data, which InFreshDomain checks once the callback returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ModuleMgmt;
using Xunit;
using ContentAccess = Velneto.RetailPlatform.ContentAccessor;
using ContentSvc = Velneto.RetailPlatform.ContentService.ServiceRef;
using ContentService = Velneto.RetailPlatform.ContentService;
using ImageObjects = Velneto.RetailPlatform.Imaging.ImageObjects;
using ImagingCommon = Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.Tests
{
    // RetailPlatform services. The Net2Retail requests run against a SOAP stand-in answering on this
    // machine (an HttpListener on 127.0.0.1); the Net2Retail settings of a system base the test writes point the
    // requests at it. Each test runs in a fresh AppDomain, since Cfg keeps its system base for the life of a domain.
    [Collection("SystemBase")]
    public class ServicesTests
    {
        /// <summary>
        /// XML namespaces for the reply elements, one per service: repository, monitoring, order
        /// service, order tracker, master data and the product catalog contract nested in the
        /// catalog reply.
        /// </summary>
        const string R = "http://namespace.repository.example/repository/v1_0/RepositoryService";
        const string M = "http://namespace.fulfillment.example/repository/v1_0/MonitoringService";
        const string O = "http://namespace.fulfillment.example/net/v1_0/OrderServiceFS";
        const string T = "http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService";
        const string D = "http://namespace.fulfillment.example/repository/v1_0/MasterDataService";
        const string PC = "http://namespace.fulfillment.example/common/v1_9/ProductCatalog";

        /// <summary>
        /// The platform assembly. Internal request types are looked up in it by full name, and its
        /// Location is written into master.xml as the assembly of the Xml config type.
        /// </summary>
        static readonly Assembly Velneto = typeof(Cfg).Assembly;

        /// <summary>
        /// Creates a temporary system base with a config folder, points SYSTEMBASE at it and runs
        /// the body in a new AppDomain. Because SYSTEMBASE is process-wide, it is saved and
        /// restored. The SystemBase collection keeps these tests from running in parallel with each
        /// other.
        /// </summary>
        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            // The folder name has a fresh Guid, so runs never share files; the config subfolder is
            // created here because every settings writer puts its files there.
            var dir = Path.Combine(Path.GetTempPath(), "n2r-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", dir);
            // The new domain reuses the current setup information so it can load the same test and
            // platform assemblies as the runner.
            var domain = AppDomain.CreateDomain("n2r-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Set before the callback so the body can find its folder through
                // AppDomain.CurrentDomain.GetData("base") without reading the environment.
                domain.SetData("base", dir);
                domain.DoCallBack(body);
                // Run turns any exception into its ToString text, so a null here means the body
                // finished; otherwise the whole exception text becomes the assertion message.
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, and SYSTEMBASE is restored
                // even when the body or the assertion failed.
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                // An IOException while deleting, for instance a file still held open, is ignored
                // so it cannot hide the test's own outcome.
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Catches every exception from the body and stores its text as the domain's "failure"
        /// data. Nothing is rethrown, so InFreshDomain's assertion is the only place a failure
        /// surfaces.
        /// </summary>
        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // The Net2Retail settings: each service of the repository, and the order services of net NET1, at the stand-in;
        // the device's submitter id and country.
        static void WriteNet2RetailSettings(string url)
        {
            // The system base comes from the "base" data that InFreshDomain set on this domain.
            // pathaccessor.xml maps the "config" path to that folder, and master.xml then defines
            // the two config sets relative to it.
            var config = Path.Combine((string)AppDomain.CurrentDomain.GetData("base"), "config");
            File.WriteAllText(Path.Combine(config, "pathaccessor.xml"),
                "<PathAccessor>\n  <Path Name=\"config\">{system-base}\\config</Path>\n</PathAccessor>\n");
            File.WriteAllText(Path.Combine(config, "master.xml"),
                "<MasterConfig>\n" +
                "  <ConfigTypeDef Name=\"Xml\" Assembly=\"" + Velneto.Location + "\" Class=\"Velneto.RetailPlatform.Config.XmlDocConfigSet\" />\n" +
                "  <ConfigSetDef Name=\"Net2RetailDynamic\" SetType=\"Xml\" Location=\"{config}\\Net2RetailDynamic.xml\" Access=\"Full\" />\n" +
                "  <ConfigSetDef Name=\"Net2RetailStatic\" SetType=\"Xml\" Location=\"{config}\\Net2RetailStatic.xml\" Access=\"Full\" />\n" +
                "</MasterConfig>\n");
            var services = new StringBuilder();
            foreach (var service in new[] { "RepositoryService", "BootstrapRepositoryService", "MonitoringService", "MasterDataService", "RepositoryOrderTrackerService" })
                services.Append("    <Key Name=\"" + service + "\"><Key Name=\"REPOSITORY\"><Value Name=\"Url\">" + url + service + "</Value></Key></Key>\n");
            // The order service is configured for net NET1 only. A request for any other net, such
            // as NET2, finds no address in these settings.
            services.Append("    <Key Name=\"OrderServiceFS\"><Key Name=\"NET1\"><Value Name=\"Url\">" + url + "OrderServiceFS</Value></Key></Key>\n");
            // The heartbeat URL; the heartbeat request adds the submitter and country to it,
            // giving the path /Heartbeat/SUB/US that the tests check.
            services.Append("    <Key Name=\"Heartbeat\"><Key Name=\"REPOSITORY\"><Value Name=\"Url\">" + url + "Heartbeat</Value></Key></Key>\n");
            // The identity values SUB and US are what the monitoring service and heartbeat send.
            // Retries is set to 0.
            File.WriteAllText(Path.Combine(config, "Net2RetailDynamic.xml"),
                "<Configuration>\n  <Key Name=\"Services\">\n" + services + "  </Key>\n" +
                "  <Key Name=\"Identity\"><Value Name=\"SubmitterID\">SUB</Value><Value Name=\"CountryCode\">US</Value></Key>\n" +
                "  <Value Name=\"Retries\">0</Value>\n</Configuration>\n");
            // Written empty so the Net2RetailStatic set named in master.xml has a file to load.
            File.WriteAllText(Path.Combine(config, "Net2RetailStatic.xml"), "<Configuration />\n");
        }

        // A SOAP 1.1 service on 127.0.0.1: it answers each request with the body given for the request's element, and
        // keeps the request bodies it got.
        internal class SoapStandIn : IDisposable
        {
            /// <summary>
            /// Listens on the loopback prefix picked in the constructor; Dispose stops it, which
            /// ends the serving thread.
            /// </summary>
            readonly HttpListener mListener = new HttpListener();
            /// <summary>
            /// POST replies are keyed by the local name of the request element in the SOAP body,
            /// for example "registerRequest". GET replies are keyed by "GET " plus the path. Every
            /// request the code under test makes needs an entry here.
            /// </summary>
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
            /// <summary>
            /// Bodies in arrival order. Access to it, Gets and the reply lookup is done under
            /// lock(Received), because the serving thread writes while the test thread reads.
            /// </summary>
            public readonly List<XElement> Received = new List<XElement>();
            public readonly List<string> Gets = new List<string>();
            /// <summary>
            /// When set, every POST is answered with a SOAP fault carrying this text as faultstring
            /// and HTTP status 500, and the Replies are not consulted. GETs are not affected.
            /// </summary>
            public string Fault;

            public SoapStandIn()
            {
                // Binding a TcpListener to port 0 lets the system choose a free port. The probe is
                // stopped at once and its number reused for the HttpListener prefix.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                // The URL ends in a slash so the settings can append service names and asset paths
                // directly.
                Url = "http://127.0.0.1:" + port + "/";
                mListener.Prefixes.Add(Url);
                mListener.Start();
                // A background thread, so a listener that was never disposed does not keep the
                // test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public string Url { get; private set; }

            void Serve()
            {
                // Handles one request at a time. GetContext throws once the listener is stopped,
                // and that exception ends the loop and the thread.
                while (mListener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = mListener.GetContext(); }
                    catch (Exception) { return; }
                    // A GET's path is recorded in Gets, and the reply is sent as UTF-8 XML with no
                    // SOAP envelope, as the heartbeat and direct asset download expect.
                    if (context.Request.HttpMethod == "GET")
                    {   // a plain GET (the heartbeat): the reply given for its path
                        string answer;
                        lock (Received)
                        {
                            Gets.Add(context.Request.Url.AbsolutePath);
                            answer = Replies["GET " + context.Request.Url.AbsolutePath];
                        }
                        var data = Encoding.UTF8.GetBytes(answer);
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(data, 0, data.Length);
                        context.Response.Close();
                        continue;
                    }
                    XElement body;
                    // Reads the whole envelope, finds the first element named Body in any
                    // namespace, and keeps its first child, which is the operation's request
                    // element, such as registerRequest.
                    using (var reader = new StreamReader(context.Request.InputStream))
                        body = XElement.Parse(reader.ReadToEnd()).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
                    string reply;
                    lock (Received)
                    {
                        Received.Add(body);
                        if (Fault != null)
                        {
                            // The s prefix in the fault is bound by the envelope written below, so
                            // the fault needs no namespace of its own.
                            reply = "<s:Fault><faultcode>s:Client</faultcode><faultstring>" + Fault + "</faultstring></s:Fault>";
                            context.Response.StatusCode = 500;
                        }
                        else
                            reply = Replies[body.Name.LocalName];
                    }
                    // Wraps the reply in a SOAP 1.1 envelope. Each canned reply carries its own
                    // namespace, so the client's namespace checks see the expected service.
                    var bytes = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + reply + "</s:Body></s:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            /// <summary>
            /// Returns the most recent body with the given local name. Enumerable.Last throws
            /// InvalidOperationException when no such request was received, so a missing call fails
            /// the test.
            /// </summary>
            public XElement Last(string localName)
            {
                lock (Received)
                    return Received.Last(e => e.Name.LocalName == localName);
            }

            /// <summary>
            /// Stopping the listener makes the pending GetContext throw, and the serving thread
            /// returns.
            /// </summary>
            public void Dispose()
            {
                mListener.Stop();
            }
        }

        /// <summary>
        /// Builds WebServiceRequest_&lt;name&gt; from the platform assembly. throwOnError is true,
        /// so a wrong name throws. The arguments choose the constructor, public or not, by their
        /// runtime types.
        /// </summary>
        static object NewRequest(string name, params object[] args)
        {
            var type = Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.WebServiceRequest_" + name, true);
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        /// <summary>
        /// Reads an instance property, public or not, by reflection. A property name that does not
        /// exist leaves GetProperty with null and the call throws.
        /// </summary>
        static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target, null);
        }

        /// <summary>
        /// Calls the request's public Execute and returns the result's text, for example "SUCCESS"
        /// or another result code name.
        /// </summary>
        static string Execute(object request)
        {
            return request.GetType().GetMethod("Execute").Invoke(request, null).ToString();
        }

        /// <summary>
        /// Parses a named value of an enum in the Net2RetailServices namespace, for arguments whose
        /// enum type is not public.
        /// </summary>
        static object Enum(string typeName, string value)
        {
            return System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices." + typeName, true), value);
        }

        /// <summary>
        /// Text of the first descendant with this local name, in any namespace and at any depth;
        /// throws when there is none.
        /// </summary>
        static string Value(XElement request, string name)
        {
            return request.Descendants().First(e => e.Name.LocalName == name).Value;
        }

        /// <summary>
        /// Runs every Net2Retail request against one local service. For each, it checks the result
        /// code, one field of the request that was sent, and one value read back from the canned
        /// reply.
        /// </summary>
        static void EachRequestSendsItsRequestAndReadsTheReply()
        {
            using (var service = new SoapStandIn())
            {
                // The settings can only be written once the service exists, because its URL
                // carries the chosen port.
                WriteNet2RetailSettings(service.Url);
                // A store address shared by the register and store-info replies; the register
                // check reads City, and the store-info check reads Address1.
                string address = "<storeAddress><Address><Address1>1 Main St</Address1><City>Rochester</City><ZipCode>14650</ZipCode><Locale><Locale3><Country>US</Country></Locale3></Locale></Address></storeAddress>";
                // Each reply element is in its service's namespace; R is used for repository
                // operations, M for monitoring, O for orders, D for master data and T for the
                // order tracker.
                service.Replies["registerRequest"] = "<registerResponse xmlns=\"" + R + "\"><retailerId>RET1</retailerId><retailerStoreId>STORE7</retailerStoreId><confirmationToken>TOK</confirmationToken>" + address + "</registerResponse>";
                service.Replies["confirmRegistrationRequest"] = "<confirmRegistrationResponse xmlns=\"" + R + "\" />";
                service.Replies["getConfigurationRequest"] = "<getConfigurationResponse xmlns=\"" + R + "\"><parameter><key>SecondsToSleepBetweenHeartbeats</key><value>900</value></parameter></getConfigurationResponse>";
                service.Replies["getNetConfigurationRequest"] = "<getNetConfigurationResponse xmlns=\"" + R + "\"><netConfiguration><netId>NET1</netId><module>N2R-FS</module><type>NET</type><endpoint><serviceNamespace>" + O + "</serviceNamespace><serviceEndpointUrl>" + service.Url + "OrderServiceFS</serviceEndpointUrl></endpoint></netConfiguration></getNetConfigurationResponse>";
                service.Replies["getStoreInfoRequest"] = "<getStoreInfoResponse xmlns=\"" + R + "\"><retailerId>RET1</retailerId><retailerStoreId>STORE7</retailerStoreId>" + address + "</getStoreInfoResponse>";
                service.Replies["registerModuleRequest"] = "<registerModuleResponse xmlns=\"" + R + "\" />";
                service.Replies["notifyCommandResultRequest"] = "<notifyCommandResultResponse xmlns=\"" + R + "\" />";
                service.Replies["getCommandsRequest"] = "<getCommandsResponse xmlns=\"" + R + "\"><command><commandId>CMD3</commandId><command>UploadLogs</command><commandDetails>all</commandDetails><notifyResult>true</notifyResult></command></getCommandsResponse>";
                service.Replies["checkServiceStatusRequest"] = "<checkServiceStatusResponse xmlns=\"" + R + "\"><status>ACTIVE</status></checkServiceStatusResponse>";
                service.Replies["notifyDeviceStatusRequest"] = "<notifyDeviceStatusResponse xmlns=\"" + M + "\" />";
                service.Replies["notifyModuleStatusRequest"] = "<notifyModuleStatusResponse xmlns=\"" + M + "\" />";
                service.Replies["notifyCapabilitiesRequest"] = "<notifyCapabilitiesResponse xmlns=\"" + M + "\" />";
                service.Replies["submitDiagnosticFileRequest"] = "<submitDiagnosticFileResponse xmlns=\"" + M + "\" />";
                service.Replies["getPendingOrdersRequest"] = "<getPendingOrdersResponse xmlns=\"" + O + "\"><order><orderId>ORD5</orderId><netId>NET1</netId><redoCount>1</redoCount><priority>2</priority><size>3</size><type>PRODUCTION</type></order></getPendingOrdersResponse>";
                service.Replies["getAssetListRequest"] = "<getAssetListResponse xmlns=\"" + O + "\"><asset><assetId>A1</assetId><type>ORDER_XML</type><url>" + service.Url + "a1</url><checksum>c</checksum><checksumType>MD5</checksumType></asset></getAssetListResponse>";
                service.Replies["getAssetRequest"] = "<getAssetResponse xmlns=\"" + O + "\"><mimeType>image/jpeg</mimeType><assetData>" + Convert.ToBase64String(new byte[] { 1, 2, 3 }) + "</assetData></getAssetResponse>";
                service.Replies["commitOrderRequest"] = "<commitOrderResponse xmlns=\"" + O + "\"><token>NEXT</token></commitOrderResponse>";
                service.Replies["requestTestorderRequest"] = "<requestTestorderResponse xmlns=\"" + O + "\"><orderId>TEST9</orderId></requestTestorderResponse>";
                service.Replies["getProductCatalogRequest"] = "<getProductCatalogResponse xmlns=\"" + D + "\"><productCatalog xmlns=\"" + PC + "\"><module>N2R-FS</module><domain>RETAILER</domain><lang>en-US</lang><catalog><versionId>3</versionId><externalCatalogNumber>CAT-9</externalCatalogNumber><product><deviceCode>4x6</deviceCode><variant><externalCode>P46</externalCode></variant></product></catalog></productCatalog></getProductCatalogResponse>";
                service.Replies["submitOrderStatusRequest"] = "<submitOrderStatusResponse xmlns=\"" + T + "\" />";
                service.Replies["unregisterRequest"] = "<unregisterResponse xmlns=\"" + R + "\" />";
                service.Replies["unregisterModuleRequest"] = "<unregisterModuleResponse xmlns=\"" + R + "\" />";
                // Keys of the form "GET <path>" answer the direct asset download and the
                // heartbeat, which are plain GETs rather than SOAP calls.
                service.Replies["GET /assets/a2"] = "<orderManifest orderId=\"ORD5\" />";
                // The heartbeat reply names one net with two waiting orders and one waiting
                // command; the heartbeat checks below read these counts back.
                service.Replies["GET /Heartbeat/SUB/US"] = "<heartbeat><order chg=\"2026-12-01T10:00:00\" count=\"2\" net=\"NET1\" /><command count=\"1\" /></heartbeat>";

                // Register is built from submitter, country, device type and a flag. The device
                // type is sent as deviceType, and StoreId, City and Country are read from the
                // reply.
                var register = NewRequest("Register", "SUB", "US", "KIOSK", false);
                Assert.Equal("SUCCESS", Execute(register));
                Assert.Equal("KIOSK", Value(service.Last("registerRequest"), "deviceType"));
                Assert.Equal("STORE7", Get(register, "StoreId"));
                Assert.Equal("Rochester", Get(register, "City"));
                Assert.Equal("US", Get(register, "Country"));

                // The confirmation token passed in is sent unchanged as confirmationToken.
                Assert.Equal("SUCCESS", Execute(NewRequest("ConfirmRegistration", "SUB", "US", "TOK")));
                Assert.Equal("TOK", Value(service.Last("confirmRegistrationRequest"), "confirmationToken"));

                var configuration = NewRequest("GetConfiguration", "SUB", "US");
                Assert.Equal("SUCCESS", Execute(configuration));
                // ConfigSettings is an array of key and value pairs; its first entry is the
                // reply's only parameter, SecondsToSleepBetweenHeartbeats with "900".
                var setting = ((Array)Get(configuration, "ConfigSettings")).GetValue(0);
                Assert.Equal("SecondsToSleepBetweenHeartbeats", Get(setting, "Key"));
                Assert.Equal("900", Get(setting, "Value"));

                var netConfiguration = NewRequest("GetNetConfiguration", "SUB", "US");
                Assert.Equal("SUCCESS", Execute(netConfiguration));
                var net = ((Array)Get(netConfiguration, "NetConfiguration")).GetValue(0);
                Assert.Equal("NET1", Get(net, "NetId"));
                // The net's first endpoint keeps the service URL from the reply, which here points
                // back at the same local service.
                Assert.Equal(service.Url + "OrderServiceFS", Get(((Array)Get(net, "Endpoints")).GetValue(0), "ServiceEndpointUrl"));

                var storeInfo = NewRequest("GetStoreInfo", "SUB", "US");
                Assert.Equal("SUCCESS", Execute(storeInfo));
                var store = Get(storeInfo, "StoreInfo");
                Assert.Equal("RET1", Get(store, "RetailerId"));
                Assert.Equal("1 Main St", Get(store, "Address1"));

                // The module enum value N2RFS is sent as the text "N2R-FS", as the check on the
                // module element shows.
                var module = System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0.registerModuleRequestModule", true), "N2RFS");
                Assert.Equal("SUCCESS", Execute(NewRequest("RegisterModule", "SUB", "US", module)));
                Assert.Equal("N2R-FS", Value(service.Last("registerModuleRequest"), "module"));

                // Takes no arguments; the repository's address comes only from the settings.
                Assert.Equal("SUCCESS", Execute(NewRequest("CheckServiceStatus_Repository")));

                // the commands waiting for the device, and the result of one sent back
                var commands = NewRequest("GetCommands", "SUB", "US");
                Assert.Equal("SUCCESS", Execute(commands));
                // getCommandsRequest carries the configured submitter id; CommandName is read from
                // the reply's inner command element and NotifyResult from notifyResult.
                Assert.Equal("SUB", Value(service.Last("getCommandsRequest"), "submitterId"));
                var command = ((Array)Get(commands, "Commands")).GetValue(0);
                Assert.Equal("CMD3", Get(command, "CommandId"));
                Assert.Equal("UploadLogs", Get(command, "CommandName"));
                Assert.Equal(true, Get(command, "NotifyResult"));
                // The result of command CMD3 with duration 12 and status DONE; the duration is
                // sent as the text "12".
                Assert.Equal("SUCCESS", Execute(NewRequest("NotifyCommandResult", "SUB", "US", "CMD3", true, 12, "DONE", "uploaded", new DateTime(2026, 12, 1, 10, 0, 0))));
                var commandResult = service.Last("notifyCommandResultRequest");
                Assert.Equal("CMD3", Value(commandResult, "commandId"));
                Assert.Equal("DONE", Value(commandResult, "statusCode"));
                Assert.Equal("12", Value(commandResult, "duration"));

                // N2RFL is sent as "N2R-FL", together with the reason code and the details text.
                var unregisterModule = System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0.unregisterModuleRequestModule", true), "N2RFL");
                Assert.Equal("SUCCESS", Execute(NewRequest("UnregisterModule", "SUB", "US", unregisterModule, "UNREG_UNK", "replaced")));
                Assert.Equal("N2R-FL", Value(service.Last("unregisterModuleRequest"), "module"));
                Assert.Equal("replaced", Value(service.Last("unregisterModuleRequest"), "reasonDetails"));
                Assert.Equal("SUCCESS", Execute(NewRequest("Unregister", "SUB", "US", "UNREG_UNK", "moved")));
                Assert.Equal("UNREG_UNK", Value(service.Last("unregisterRequest"), "reasonCode"));

                // the heartbeat: a GET of the configured heartbeat address with the device's identity, whose reply
                // tells the orders and commands waiting for the device
                var beat = NewRequest("Heartbeat", "SUB", "US");
                // The heartbeat is a GET of the configured Heartbeat URL plus /SUB/US.
                // OutstandingOrders holds one entry per order element, here net NET1 with a count
                // of 2, and OutstandingCommands holds the command count of 1.
                Assert.Equal("SUCCESS", Execute(beat));
                Assert.Contains("/Heartbeat/SUB/US", service.Gets);
                var outstanding = ((System.Collections.IList)Get(beat, "OutstandingOrders"))[0];
                Assert.Equal("NET1", Get(outstanding, "NetId"));
                Assert.Equal(2, Get(outstanding, "Count"));
                Assert.Equal(1, Get(((System.Collections.IList)Get(beat, "OutstandingCommands"))[0], "Count"));
                // The Heartbeat class is built with false, and its Pulse answers from the same GET
                // reply.
                var heartbeat = Activator.CreateInstance(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.Heartbeat", true), false);
                Assert.Equal("SUCCESS", heartbeat.GetType().GetMethod("Pulse").Invoke(heartbeat, null).ToString());

                // A StatusDetail's Key and Val are set; Val "Ready" is sent in a value element, as
                // the check below shows.
                var detail = Activator.CreateInstance(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.StatusDetail", true));
                detail.GetType().GetProperty("Key").SetValue(detail, "Printer", null);
                detail.GetType().GetProperty("Val").SetValue(detail, "Ready", null);
                var details = Array.CreateInstance(detail.GetType(), 1);
                details.SetValue(detail, 0);
                Assert.Equal("SUCCESS", Execute(NewRequest("NotifyDeviceStatus", "SUB", "US", "ACTIVE", details)));
                Assert.Equal("Ready", Value(service.Last("notifyDeviceStatusRequest"), "value"));

                // The module status DISABLED is sent as the status text, with the same details
                // array as the device status.
                var statusModule = System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.moduleStatusModule", true), "N2RFL");
                var moduleStatus = System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.moduleStatusStatus", true), "DISABLED");
                Assert.Equal("SUCCESS", Execute(NewRequest("NotifyModuleStatus", "SUB", "US", statusModule, moduleStatus, details)));
                Assert.Equal("DISABLED", Value(service.Last("notifyModuleStatusRequest"), "status"));

                // The capabilities product is set through a public field, deviceCode, not through
                // a property.
                var productType = Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.capabilitiesProduct", true);
                var product = Activator.CreateInstance(productType);
                productType.GetField("deviceCode").SetValue(product, "4x6");
                var products = Array.CreateInstance(productType, 1);
                products.SetValue(product, 0);
                var capabilitiesModule = System.Enum.Parse(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.capabilitiesModule", true), "N2RFS");
                Assert.Equal("SUCCESS", Execute(NewRequest("NotifyCapabilities", "SUB", "US", capabilitiesModule, products)));
                Assert.Equal("4x6", Value(service.Last("notifyCapabilitiesRequest"), "deviceCode"));

                // The byte content is sent as base64 in the file element, so {7, 8} goes out as
                // its base64 text.
                Assert.Equal("SUCCESS", Execute(NewRequest("SubmitDiagnosticFile", "SUB", "US", "diag.zip", "ZIP", "logs", "abc", "MD5", new byte[] { 7, 8 })));
                Assert.Equal(Convert.ToBase64String(new byte[] { 7, 8 }), Value(service.Last("submitDiagnosticFileRequest"), "file"));

                // The pending order's NetOrderId joins orderId and redoCount with an underscore,
                // so ORD5 with redoCount 1 becomes "ORD5_1", and size 3 is read as an int.
                var orders = NewRequest("GetPendingOrders", "RET1", "STORE7", "NET1", null);
                Assert.Equal("SUCCESS", Execute(orders));
                var pending = ((Array)Get(orders, "PendingOrders")).GetValue(0);
                Assert.Equal("ORD5_1", Get(pending, "NetOrderId"));
                Assert.Equal(3, Get(pending, "Size"));

                // Given "ORD5_1", the request sends redoCount "1" back, split out of the id. The
                // asset type ORDER_XML in the reply is read as ORDER_MANIFEST.
                var assetList = NewRequest("GetAssetList", "RET1", "STORE7", "ORD5_1", "NET1");
                Assert.Equal("SUCCESS", Execute(assetList));
                Assert.Equal("1", Value(service.Last("getAssetListRequest"), "redoCount"));
                var asset = ((Array)Get(assetList, "AssetList")).GetValue(0);
                Assert.Equal("ORDER_MANIFEST", Get(asset, "Type").ToString());

                var getAsset = NewRequest("GetAsset", "RET1", "STORE7", "ORD5_1", "A1", "NET1");
                Assert.Equal("SUCCESS", Execute(getAsset));
                // The base64 assetData of the reply is decoded back to the bytes {1, 2, 3}.
                Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])Get(getAsset, "AssetData"));

                // an asset fetched straight from its address (no OpenStack sign-in set) into a file
                var assetFile = Path.Combine((string)AppDomain.CurrentDomain.GetData("base"), "a2.xml");
                // Fetches the asset by GET from its URL and writes the body to the given file. The
                // file then holds the reply text unchanged, and MimeType is the response's content
                // type.
                var assetWithUrl = NewRequest("GetAssetWithURL", "RET1", "STORE7", "ORD5_1", service.Url + "assets/a2", assetFile, "NET1");
                Assert.Equal("SUCCESS", Execute(assetWithUrl));
                Assert.Contains("/assets/a2", service.Gets);
                Assert.Equal("<orderManifest orderId=\"ORD5\" />", File.ReadAllText(assetFile));
                Assert.Equal("text/xml; charset=utf-8", Get(assetWithUrl, "MimeType"));

                // the order service of net NET1 answers its status check (the reply in the order service's namespace)
                service.Replies["checkServiceStatusRequest"] = "<checkServiceStatusResponse xmlns=\"" + O + "\"><status>ACTIVE</status></checkServiceStatusResponse>";
                // The status check of net NET1's order service is sent to that net's configured
                // address, in the order service namespace.
                Assert.Equal("SUCCESS", Execute(NewRequest("CheckServiceStatus_OrderServiceFS", "NET1")));
                Assert.Equal(O, service.Last("checkServiceStatusRequest").Name.NamespaceName);

                // Sends commitType SKIP with token T0; Token is then the reply's next token,
                // "NEXT".
                var commit = NewRequest("CommitOrder", "RET1", "STORE7", "ORD5_1", "SKIP", "T0", "NET1");
                Assert.Equal("SUCCESS", Execute(commit));
                Assert.Equal("SKIP", Value(service.Last("commitOrderRequest"), "commitType"));
                Assert.Equal("NEXT", Get(commit, "Token"));

                // A test order item with product code P46 and quantity "2"; quantity is a string
                // property.
                var item = Activator.CreateInstance(Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.TestOrderItem", true));
                item.GetType().GetProperty("ProductCode").SetValue(item, "P46", null);
                item.GetType().GetProperty("Quantity").SetValue(item, "2", null);
                var items = Array.CreateInstance(item.GetType(), 1);
                items.SetValue(item, 0);
                var testOrder = NewRequest("RequestTestOrder", "RET1", "STORE7", items, "NET1");
                Assert.Equal("SUCCESS", Execute(testOrder));
                Assert.Equal("P46", Value(service.Last("requestTestorderRequest"), "code"));
                Assert.Equal("TEST9", Get(testOrder, "OrderId"));

                // Only the request's retailerId and the catalog number read from the nested
                // catalog contract are checked here, not the result code.
                var catalog = NewRequest("GetProductCatalog", "RET1");
                Execute(catalog);
                Assert.Equal("RET1", Value(service.Last("getProductCatalogRequest"), "retailerId"));
                Assert.Equal("CAT-9", Get(catalog, "CatalogNumber"));

                // SubmitOrderStatus maps enums to service codes: PRINTED is sent as status
                // "O600_CMP", and component FUL_FULFILLMENT with detail INF_INFORMATION is sent as
                // detailCode "FULINF". The first key element sent is EVENTTIME.
                var status = NewRequest("SubmitOrderStatus", true, "SUB", "US", "RET1", "STORE7", null, "ORD5_1",
                    Enum("OrderStatusCode", "PRINTED"), Enum("OrderStatusSeverity", "NOTIFY"), Enum("OrderStatusComponent", "FUL_FULFILLMENT"),
                    Enum("OrderStatusDetail", "INF_INFORMATION"), null, null, null, null);
                Assert.Equal("SUCCESS", Execute(status));
                var sent = service.Last("submitOrderStatusRequest");
                Assert.Equal("O600_CMP", Value(sent, "status"));
                Assert.Equal("FULINF", Value(sent, "detailCode"));
                Assert.Equal("EVENTTIME", Value(sent, "key"));
            }
        }

        /// <summary>
        /// The body is a static method, so the delegate passed to the new domain carries no
        /// captured state.
        /// </summary>
        [Fact]
        public void EachNet2RetailRequestSendsItsRequestToTheConfiguredServiceAndReadsTheReply()
        {
            InFreshDomain(() => Run(EachRequestSendsItsRequestAndReadsTheReply));
        }

        static void FaultAndUnreachableService()
        {
            // Three failure paths in order: a SOAP fault the device does not know, a service that
            // no longer answers after Dispose has stopped the listener, and a net the settings do
            // not name, which fails before anything is sent.
            using (var service = new SoapStandIn())
            {
                WriteNet2RetailSettings(service.Url);
                // a SOAP fault without a fault message the device knows
                service.Fault = "invalidSubmitterFault";
                Assert.Equal("UNRECOGNIZED_WEB_SERVICE_ERR", Execute(NewRequest("GetConfiguration", "BAD", "US")));
            }
            // the stand-in is gone: nothing answers at the configured address
            Assert.Equal("WEB_COMMUNICATION_FAILURE", Execute(NewRequest("GetConfiguration", "SUB", "US")));
            // a service the settings don't name
            Assert.Equal("MISSING_CONFIGURATION_DATA", Execute(NewRequest("CheckServiceStatus_OrderServiceFS", "NET2")));
        }

        [Fact]
        public void ServiceFaultUnreachableServiceAndUnconfiguredNetGiveTheirResultCodes()
        {
            InFreshDomain(() => Run(FaultAndUnreachableService));
        }

        /// <summary>
        /// Runs two store-info requests through the queue manager's singleton. AddAndWait is called
        /// once per request, and each request's Result is read afterwards.
        /// </summary>
        static void QueuedRequests()
        {
            using (var service = new SoapStandIn())
            {
                WriteNet2RetailSettings(service.Url);
                // Only a store-info reply is set; both queued requests are of that kind, and no
                // other call is made here.
                service.Replies["getStoreInfoRequest"] = "<getStoreInfoResponse xmlns=\"" + R + "\"><retailerId>RET1</retailerId><retailerStoreId>STORE7</retailerStoreId></getStoreInfoResponse>";
                var manager = Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.WebServiceRequestQueueManager", true);
                // The manager is reached through its public static Instance property. The fresh
                // domain means no requests are left from earlier tests.
                var instance = manager.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public).GetValue(null, null);
                var addAndWait = manager.GetMethod("AddAndWait");
                var first = NewRequest("GetStoreInfo", "SUB", "US");
                var second = NewRequest("GetStoreInfo", "SUB2", "US");
                addAndWait.Invoke(instance, new[] { first });
                addAndWait.Invoke(instance, new[] { second });
                Assert.Equal("SUCCESS", Get(first, "Result").ToString());
                Assert.Equal("SUCCESS", Get(second, "Result").ToString());
                // The service received exactly the two bodies, in the order they were queued, SUB
                // before SUB2.
                Assert.Equal(new[] { "SUB", "SUB2" }, service.Received.Select(r => Value(r, "submitterId")).ToArray());
            }
        }

        [Fact]
        public void QueueManagerExecutesTheRequestsOfAQueueInOrderAndSetsTheirResult()
        {
            InFreshDomain(() => Run(QueuedRequests));
        }

        // The monitoring service as the fulfillment modules call it: the device's status goes to the service with the
        // configured submitter; the same status again is not sent; an undefined status is refused.
        static void MonitoringServiceReportsTheDeviceStatus()
        {
            using (var service = new SoapStandIn())
            {
                WriteNet2RetailSettings(service.Url);
                service.Replies["notifyDeviceStatusRequest"] = "<notifyDeviceStatusResponse xmlns=\"" + M + "\" />";
                var type = Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.MonitoringService", true);
                var monitoring = Activator.CreateInstance(type);
                // The overload is chosen by its parameter types; Assembly.GetType accepts the "[]"
                // suffix for the array type of StatusDetail.
                var notify = type.GetMethod("NotifyDeviceStatus", new[] { Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.DeviceStatus", true),
                    Velneto.GetType("Velneto.RetailPlatform.Net2RetailServices.StatusDetail[]", true) });

                // A null details array is allowed. The device status STARTED goes out with status
                // "ACTIVE" and the configured submitter SUB.
                Assert.Equal("SUCCESS", notify.Invoke(monitoring, new[] { Enum("DeviceStatus", "STARTED"), null }).ToString());
                var sent = service.Last("notifyDeviceStatusRequest");
                Assert.Equal("SUB", Value(sent, "submitterId"));
                Assert.Equal("ACTIVE", Value(sent, "status"));

                Assert.Equal("SUCCESS", notify.Invoke(monitoring, new[] { Enum("DeviceStatus", "STARTED"), null }).ToString());
                // Received still holds only the first request, so the repeated status made no
                // call.
                Assert.Single(service.Received);
                Assert.Equal("INVALID_DEVICE_STATUS", notify.Invoke(monitoring, new[] { Enum("DeviceStatus", "UNDEFINED"), null }).ToString());
                Assert.Single(service.Received);
            }
        }

        [Fact]
        public void MonitoringServiceSendsTheDeviceStatusOnceAndRefusesAnUndefinedOne()
        {
            InFreshDomain(() => Run(MonitoringServiceReportsTheDeviceStatus));
        }

        // The content service's reply to an operation: the result serialized as its data contract.
        static string ContentReply(string operation, object result)
        {
            var body = new StringBuilder();
            using (var writer = System.Xml.XmlWriter.Create(body, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                new System.Runtime.Serialization.DataContractSerializer(result.GetType(), operation + "Result", "http://tempuri.org/").WriteObject(writer, result);
            return "<" + operation + "Response xmlns=\"http://tempuri.org/\">" + body + "</" + operation + "Response>";
        }

        // The content accessor (greeting-card designs): GetContent asks the configured content service for the
        // content of its filters and calls back with the collection; a content item's GetCreatives asks for its assets
        // and reads each creative's CTS layout, with its text holes.
        static void ContentAccessorGetsContentAndItsCreatives()
        {
            using (var service = new SoapStandIn())
            {
                var dir = (string)AppDomain.CurrentDomain.GetData("base");
                var config = Path.Combine(dir, "config");
                // This test writes its own config sets, ContentServiceClient and ContentAccessor,
                // instead of the Net2Retail ones.
                File.WriteAllText(Path.Combine(config, "pathaccessor.xml"),
                    "<PathAccessor>\n  <Path Name=\"config\">{system-base}\\config</Path>\n</PathAccessor>\n");
                File.WriteAllText(Path.Combine(config, "master.xml"),
                    "<MasterConfig>\n" +
                    "  <ConfigTypeDef Name=\"Xml\" Assembly=\"" + Velneto.Location + "\" Class=\"Velneto.RetailPlatform.Config.XmlDocConfigSet\" />\n" +
                    "  <ConfigSetDef Name=\"ContentServiceClient\" SetType=\"Xml\" Location=\"{config}\\ContentServiceClient.xml\" Access=\"Full\" />\n" +
                    "  <ConfigSetDef Name=\"ContentAccessor\" SetType=\"Xml\" Location=\"{config}\\ContentAccessor.xml\" Access=\"Full\" />\n" +
                    "</MasterConfig>\n");
                File.WriteAllText(Path.Combine(config, "ContentServiceClient.xml"),
                    "<Configuration>\n  <Value Name=\"ContentServiceAddress\">" + service.Url + "ContentService</Value>\n</Configuration>\n");
                // The en-US to en_US language mapping is what the request sends as language. The
                // Cards usage takes one asset, FrontFlatCard, when building creatives;
                // communication retries are 0.
                File.WriteAllText(Path.Combine(config, "ContentAccessor.xml"),
                    "<Configuration>\n" +
                    "  <Key Name=\"Application2ContentServiceLanguages\"><Value Name=\"en-US\">en_US</Value></Key>\n" +
                    "  <Key Name=\"CreativesFromAssets\"><Key Name=\"Cards\"><Value Name=\"NumberOfAssets\">1</Value>\n" +
                    "    <Key Name=\"AssetsToInclude\"><Value Name=\"FrontFlatCard\">1</Value></Key></Key></Key>\n" +
                    "  <Value Name=\"CommunicationFailureRetries\">0</Value>\n" +
                    "</Configuration>\n");
                var cts = Path.Combine(dir, "card.cts");
                // A 1000 by 500 canvas with one 500 by 100 text layer at 100, 50. Its hole's
                // region is read relative to the canvas: XLoc 100/1000 = 0.1 and Height 100/500 =
                // 0.2.
                File.WriteAllText(cts,
                    "<CTSFile><Canvas Label=\"card\" Width=\"1000\" Height=\"500\">" +
                    "<Layer Label=\"greeting\" XOffset=\"100\" YOffset=\"50\" Width=\"500\" Height=\"100\">" +
                    "<Text Label=\"Greeting\" Font=\"Arial\" FontSize=\"12\" MaxFontSize=\"20\" MinFontSize=\"8\" TextFillColor=\"0.5,0,1\" " +
                    "Justification=\"CENTER\" HorzAlignment=\"MIDDLE\" VertAlignment=\"BELOW\" Bold=\"Yes\" /></Layer></Canvas></CTSFile>");

                // The content service's request elements are named after the operation, so the
                // reply keys are "GetContent" and "GetAssets".
                service.Replies["GetContent"] = ContentReply("GetContent", new ContentSvc.GetContentResponse
                {
                    AvailableContentCount = 1,
                    StartingIndex = 0,
                    Content = new[] { new ContentSvc.ContentInfo { Id = "C1", LocalizedName = "Birthday", Usage = "Cards", Width = 7, Height = 5, NumAssetGroups = 1 } }
                });
                // The one asset is a LAYOUT described as FrontFlatCard, whose URL is the file URI
                // of the layout written above.
                service.Replies["GetAssets"] = ContentReply("GetAssets", new ContentSvc.GetAssetsResponse
                {
                    Assets = new[] { new ContentSvc.AssetGroup { AssetInfos = new[] {
                        new ContentSvc.AssetInfo { Type = ContentSvc.AssetType.LAYOUT, Description = "FrontFlatCard", URL = new Uri(cts).AbsoluteUri } } } }
                });

                var accessor = new ContentAccess.ContentAccessor { SubmitterId = "SUB", Language = "en-US" };
                accessor.Filters.Add(new ContentAccess.FilterCondition(ContentAccess.ContentGroupingType.CREATIVE_DESIGN, "Cards"));
                var done = new ManualResetEvent(false);
                // Starts as INTERNAL_ERROR, so a callback that never sets it leaves a value that
                // fails the SUCCESS check.
                var result = ContentAccess.ContentAccessorError.INTERNAL_ERROR;
                ContentAccess.IContentCollection collection = null;
                // The callback stores the error and collection, then signals the event; the test
                // waits up to 60 seconds for it.
                accessor.GetContent("content", null, null, 0, 10, (cookie, data, error, content) => { result = error; collection = content; done.Set(); });
                Assert.True(done.WaitOne(60000), "GetContent did not call back");
                Assert.Equal(ContentAccess.ContentAccessorError.SUCCESS, result);
                var request = service.Last("GetContent");
                Assert.Equal("SUB", Value(request, "submitterId"));
                Assert.Equal("en_US", Value(request, "language"));
                Assert.Equal(1, collection.Count);
                Assert.Equal("Birthday", collection[0].Name);

                // The same event is reset and reused for the creatives callback.
                done.Reset();
                ContentAccess.ICreative[] creatives = null;
                // Asks for item 0's creatives at SCREEN resolution, with a local folder under the
                // system base.
                collection[0].GetCreatives("creatives", null, Path.Combine(dir, "local"), ContentAccess.CreativeResolution.SCREEN,
                    (cookie, data, error, made) => { result = error; creatives = made; done.Set(); });
                Assert.True(done.WaitOne(60000), "GetCreatives did not call back");
                Assert.Equal(ContentAccess.ContentAccessorError.SUCCESS, result);
                Assert.Equal("C1", Value(service.Last("GetAssets"), "contentId"));
                // One creative of type FrontFlatCard with one text hole, as the layout has a
                // single Text element.
                var creative = Assert.Single(creatives);
                Assert.Equal(ContentAccess.CreativeType.FrontFlatCard, creative.Type);
                Assert.Equal(1, creative.NumTextHoles);
                var hole = creative.TextHoleAttrs(0);
                Assert.Equal(0.1, hole.RegionOfInterest.XLoc, 6);
                Assert.Equal(0.2, hole.RegionOfInterest.Height, 6);
                // MIDDLE maps to Center, BELOW to Bottom, CENTER to Center justification, Bold
                // "Yes" to true, a missing Italic to false, and TextFillColor "0.5,0,1" to the
                // three-element font color.
                Assert.Equal(ImageObjects.TextBoxTextHorizontalAlignment.Center, hole.HorzAlignment);
                Assert.Equal(ImageObjects.TextBoxTextVerticalAlignment.Bottom, hole.VertAlignment);
                Assert.Equal(ImagingCommon.TextJustification.Center, hole.Justification.Value);
                Assert.True(hole.Bold);
                Assert.False(hole.Italic);
                Assert.Equal(new[] { 0.5, 0, 1 }, hole.FontColor);
            }
        }

        [Fact]
        public void ContentAccessorGetsTheContentOfItsFiltersAndACreativeWithItsTextHoles()
        {
            InFreshDomain(() => Run(ContentAccessorGetsContentAndItsCreatives));
        }

        // A creative's image hole on a kiosk whose culture writes decimals with a comma: the layout's dot decimals read as
        // written, and the hole's attributes are made when first asked for.
        static void CreativeReadsItsImageHoleUnderACommaCulture()
        {
            var dir = (string)AppDomain.CurrentDomain.GetData("base");
            var config = Path.Combine(dir, "config");
            File.WriteAllText(Path.Combine(config, "pathaccessor.xml"),
                "<PathAccessor>\n  <Path Name=\"config\">{system-base}\\config</Path>\n</PathAccessor>\n");
            File.WriteAllText(Path.Combine(config, "master.xml"),
                "<MasterConfig>\n" +
                "  <ConfigTypeDef Name=\"Xml\" Assembly=\"" + Velneto.Location + "\" Class=\"Velneto.RetailPlatform.Config.XmlDocConfigSet\" />\n" +
                "  <ConfigSetDef Name=\"ContentAccessor\" SetType=\"Xml\" Location=\"{config}\\ContentAccessor.xml\" Access=\"Full\" />\n" +
                "</MasterConfig>\n");
            // An empty ContentAccessor set is enough here, since no content service is called.
            File.WriteAllText(Path.Combine(config, "ContentAccessor.xml"), "<Configuration />\n");
            var cts = Path.Combine(dir, "photo.cts");
            // The image layer's XOffset 100.5 on a 1000 wide canvas must give XLoc 100.5/1000 =
            // 0.1005, and its height 250 on a 500 high canvas gives 0.5.
            File.WriteAllText(cts,
                "<CTSFile><Canvas Label=\"card\" Width=\"1000\" Height=\"500\">" +
                "<Layer Label=\"photo\" XOffset=\"100.5\" YOffset=\"50\" Width=\"500\" Height=\"250\">" +
                "<Image Label=\"photo\"><ImageSource Label=\"hole\" /></Image></Layer></Canvas></CTSFile>");

            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is changed only on the current thread and restored in the finally block;
            // DoCallBack runs the body on the calling thread, which goes back to the test runner.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var creative = new ContentAccess.Creative(new ContentSvc.AssetGroup { AssetInfos = new[] {
                    new ContentSvc.AssetInfo { Type = ContentSvc.AssetType.LAYOUT, Description = "FrontFlatCard", URL = new Uri(cts).AbsoluteUri } } },
                    ContentAccess.CreativeResolution.SCREEN, Path.Combine(dir, "local"), null);
                // The layout has one image source, so one fixed image hole; ImageHoleAttrs(0)
                // gives its attributes.
                Assert.Equal(1, creative.NumFixedImageHoles);
                var hole = creative.ImageHoleAttrs(0);
                Assert.Equal(0.1005, hole.RegionOfInterest.XLoc, 6);
                Assert.Equal(0.5, hole.RegionOfInterest.Height, 6);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CreativeReadsItsImageHoleWithDotDecimalsUnderACommaCulture()
        {
            InFreshDomain(() => Run(CreativeReadsItsImageHoleUnderACommaCulture));
        }

        // Royalty-based content (the greeting card, canvas and panel reviews): the content service's information of the
        // content's lookup ID says whether it bears a royalty; an answer is kept, a failed call counts as no royalty
        // and is asked again.
        static void RoyaltyBasedContentIsAskedOfTheContentService()
        {
            using (var service = new SoapStandIn())
            {
                var config = Path.Combine((string)AppDomain.CurrentDomain.GetData("base"), "config");
                File.WriteAllText(Path.Combine(config, "pathaccessor.xml"),
                    "<PathAccessor>\n  <Path Name=\"config\">{system-base}\\config</Path>\n</PathAccessor>\n");
                File.WriteAllText(Path.Combine(config, "master.xml"),
                    "<MasterConfig>\n" +
                    "  <ConfigTypeDef Name=\"Xml\" Assembly=\"" + Velneto.Location + "\" Class=\"Velneto.RetailPlatform.Config.XmlDocConfigSet\" />\n" +
                    "  <ConfigSetDef Name=\"ContentServiceClient\" SetType=\"Xml\" Location=\"{config}\\ContentServiceClient.xml\" Access=\"Full\" />\n" +
                    "</MasterConfig>\n");
                File.WriteAllText(Path.Combine(config, "ContentServiceClient.xml"),
                    "<Configuration>\n  <Value Name=\"ContentServiceAddress\">" + service.Url + "ContentService</Value>\n</Configuration>\n");
                var helper = global::Velneto.PM.AppObjects.RoyaltyBasedContentHelper.Instance;

                // With Fault set the call fails, and IsRoyaltyBased gives false.
                service.Fault = "unavailable";
                Assert.False(helper.IsRoyaltyBased("R1"));
                service.Fault = null;
                service.Replies["GetContentInfo"] = ContentReply("GetContentInfo", new ContentSvc.ContentInfo { Id = "R1", Usage = "Cards", BearsRoyalty = true });
                // The same ID is then asked again, so the failed call was not remembered; the
                // reply's BearsRoyalty true makes it royalty-based.
                Assert.True(helper.IsRoyaltyBased("R1"));
                Assert.Equal("R1", Value(service.Last("GetContentInfo"), "contentId"));
                int asked = service.Received.Count;
                // "r1" is answered from the kept R1 result without a new request, so the lookup
                // ignores case.
                Assert.True(helper.IsRoyaltyBased("r1"));
                Assert.Equal(asked, service.Received.Count);

                service.Replies["GetContentInfo"] = ContentReply("GetContentInfo", new ContentSvc.ContentInfo { Id = "P1", Usage = "Cards", BearsRoyalty = false });
                Assert.False(helper.IsRoyaltyBased("P1"));
                Assert.False(helper.IsRoyaltyBased(""));
                // Only one request was added after R1: the one for P1. So the empty ID is answered
                // false without calling the service.
                Assert.Equal(asked + 1, service.Received.Count);
                // an ID the service has no information of yet is asked again, and its royalty counts once known
                service.Replies["GetContentInfo"] = "<GetContentInfoResponse xmlns=\"http://tempuri.org/\" />";
                // A reply with no content info gives false and is not kept, so the next call for
                // N1 asks again and sees BearsRoyalty true.
                Assert.False(helper.IsRoyaltyBased("N1"));
                service.Replies["GetContentInfo"] = ContentReply("GetContentInfo", new ContentSvc.ContentInfo { Id = "N1", Usage = "Cards", BearsRoyalty = true });
                Assert.True(helper.IsRoyaltyBased("N1"));
            }
        }

        [Fact]
        public void RoyaltyBasedContentIsWhatTheContentServiceSaysBearsARoyalty()
        {
            // A new domain gives the helper an empty set of kept answers, so counts are not
            // affected by other tests.
            InFreshDomain(() => Run(RoyaltyBasedContentIsAskedOfTheContentService));
        }
    }

    // The module manager: it finds the modules loaded on the kiosk in the shipped Modules folder and makes
    // each from the class that the ModuleDictionary names for its type.
    [Collection("SystemBase")]
    public class ModuleManagerTests
    {
        /// <summary>
        /// Walks up from the test's base directory until apps/PMKiosk/systembase exists, and fails
        /// if no parent has it. It then copies every file, keeping its relative path, into a new
        /// temporary folder so tests can add modules without touching the shipped files.
        /// </summary>
        static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "modules-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting the source path plus one separator gives the relative path; for example
                // source\config\a.xml becomes config\a.xml under the target.
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        // Runs the body in a fresh AppDomain over a copy of the shipped system base; the args are the domain's data "args".
        static void InFreshDomain(CrossAppDomainDelegate body, params string[] args)
        {
            var systemBase = CopyOfShippedSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("modules-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("systembase", systemBase);
                // A string array, so the values cross into the new domain; a Theory passes its
                // module class as an assembly-qualified name for that reason.
                domain.SetData("args", args);
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        /// <summary>
        /// Module data of one type in all states, through the manager's out parameter.
        /// </summary>
        static List<ModuleData> ModulesOfType(string moduleType)
        {
            List<ModuleData> modules;
            ModuleMgr.GetModuleDataCollByState(SharedModuleStatics.ALL_STATES, moduleType, out modules);
            return modules;
        }

        [Fact]
        public void TheShippedServiceModuleIsFoundWithItsData()
        {
            InFreshDomain(() => Run(() =>
            {
                // The copied system base has exactly one module of the service type, inactive and
                // with one item.
                List<ModuleData> modules = ModulesOfType("ServiceModuleType");
                Assert.Single(modules);
                Assert.Equal("ServiceModuleMID 1.0", modules[0].UniqueID);
                Assert.Equal("Service", modules[0].UIName);
                Assert.Equal(SharedModuleStatics.State.INACTIVE, modules[0].State);
                Assert.Single(modules[0].ModuleItems);

                // the manager loads it as the service module class that the shipped dictionary names for its type
                List<IModule> loaded;
                // The manager builds that module as the ServiceModule class, sharing the same
                // ModuleData instance the query returned.
                ModuleMgr.GetIModuleCollByState(SharedModuleStatics.ALL_STATES, "ServiceModuleType", out loaded);
                IModule module = Assert.Single(loaded);
                Assert.IsType<Velneto.PM.ModuleSupport.ServiceModule.ServiceModule>(module);
                Assert.Same(modules[0], module.ModuleData);
            }));
        }

        /// <summary>
        /// Writes ModuleData.xml for one module into config/modules/&lt;folder&gt; of the copied
        /// system base, with version 2.0 and a single item in the given state.
        /// </summary>
        static void WriteModule(string folderName, string moduleId, string moduleType, string itemState)
        {
            string folder = Path.Combine((string)AppDomain.CurrentDomain.GetData("systembase"), "config", "modules", folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ModuleData.xml"),
                "<Configuration><Value Name=\"ModuleID\">" + moduleId + "</Value><Value Name=\"ModuleType\">" + moduleType + "</Value>" +
                "<Value Name=\"VersionNumber\">2.0</Value><Key Name=\"ModuleItems\"><Key Name=\"Item\">" +
                "<Value Name=\"State\">" + itemState + "</Value></Key></Key></Configuration>");
        }

        // The module types that the code asks the manager for (the feature, border, music and top screen modules):
        // a module of each type, in the Modules folder, is made by the manager from the class that the shipped
        // dictionary names for the type.
        [Theory]
        [InlineData("FeatureModuleType", typeof(Velneto.PM.ModuleSupport.FeatureModule.FeatureModule))]
        [InlineData("BorderModuleType", typeof(Velneto.PM.ModuleSupport.BorderModule.BorderModule))]
        [InlineData("MusicModuleType", typeof(Velneto.PM.ModuleSupport.MusicModule.MusicModule))]
        [InlineData("TopScreenModuleType", typeof(Velneto.PM.ModuleSupport.TopScreenModule.TopScreenModule))]
        public void TheManagerMakesAModuleOfEachShippedTypeFromItsClass(string moduleType, Type moduleClass)
        {
            // The lambda reads the module type and class name from the domain's args. A module of
            // that type is written and loaded, and it must be an instance of the class and carry
            // the folder's name as UniqueID.
            InFreshDomain(() => Run(() =>
            {
                var args = (string[])AppDomain.CurrentDomain.GetData("args");
                WriteModule("TestMID 2.0", "TestMID", args[0], "INACTIVE");

                List<IModule> loaded;
                ModuleMgr.GetIModuleCollByState(SharedModuleStatics.ALL_STATES, args[0], out loaded);
                IModule module = Assert.Single(loaded);
                Assert.Equal(Type.GetType(args[1], true), module.GetType());
                Assert.Equal("TestMID 2.0", module.ModuleData.UniqueID);
            }), moduleType, moduleClass.AssemblyQualifiedName);
        }

        // A module is made from the class that the dictionary names for its type, with its module data; asking for
        // the module of a type that the dictionary does not know fails with the manager's-data reason. A module whose
        // items are all deleted counts as deleted, and the state filter leaves it out of the active ones.
        [Fact]
        public void AModuleIsMadeFromItsTypesClassAndAnUnknownTypeFails()
        {
            InFreshDomain(() => Run(() =>
            {
                // Two modules are written: one of BaseModuleType with an active item, and one of a
                // type the dictionary does not name, whose only item is deleted.
                WriteModule("BaseMID 2.0", "BaseMID", "BaseModuleType", "ACTIVE");
                WriteModule("OtherMID 2.0", "OtherMID", "NoSuchType", "DELETED");
                // Sets the dictionary entry that maps BaseModuleType to ModuleBase in the platform
                // assembly, before any module of that type is asked for.
                Cfg.SetString(@"ModuleDictionary\BaseModuleType", "ModuleActivationType", "Velneto.RetailPlatform.ModuleMgmt.ModuleBase, Velneto");

                List<ModuleData> modules = ModulesOfType("BaseModuleType");
                Assert.Single(modules);
                Assert.Equal(SharedModuleStatics.State.ACTIVE, modules[0].State);
                // The IModule property builds the module from the dictionary's class and links it
                // to the same ModuleData.
                IModule module = modules[0].IModule;
                Assert.IsType<ModuleBase>(module);
                Assert.Same(modules[0], module.ModuleData);

                List<IModule> active;
                // With a null type and the ACTIVE state, the manager returns only this one module;
                // the deleted one and the inactive shipped module are left out.
                ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.ACTIVE, null, out active);
                Assert.Same(module, Assert.Single(active));

                modules = ModulesOfType("NoSuchType");
                Assert.Equal(SharedModuleStatics.State.DELETED, Assert.Single(modules).State);
                // Reading IModule of a type the dictionary lacks throws ModuleException with
                // reason INVALID_MODULE_MGR_DATA, even though its data was found.
                ModuleException error = Assert.Throws<ModuleException>(() => { var unknown = modules[0].IModule; });
                Assert.Equal(SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, error.Reason);
            }));
        }

        // The content service's filters of a search starter (Filter.CreateFilterList, 109): "type:value" pairs, the
        // language as one more filter; a filter of no known type is refused with the service's fault; the design usage
        // filters are left out where the caller puts its own design in their place.
        [Fact]
        public void ContentServiceMakesTheFiltersOfASearchStarterAndRefusesAnUnknownType()
        {
            // Runs in the runner's own domain. Each "type:value" pair becomes a filter with the
            // type upper-cased and spaces trimmed, so " content_design:D1" becomes CONTENT_DESIGN
            // with D1. The language is added last as a LANGUAGE filter.
            var filters = ContentService.Filter.CreateFilterList("CLASS:Card, content_design:D1", ContentService.Language.en_US);
            Assert.Equal(new[] { "CLASS=Card", "CONTENT_DESIGN=D1", "LANGUAGE=7" }, filters.Select(f => f.Grouping + "=" + f.Id));
            // Language.ALL adds no language filter, and the final true leaves out the
            // CONTENT_DESIGN filter, so only the CLASS filter remains.
            var withoutUsage = ContentService.Filter.CreateFilterList("CLASS:Card,CONTENT_DESIGN:D1", ContentService.Language.ALL, null, true);
            Assert.Equal(new[] { "CLASS=Card" }, withoutUsage.Select(f => f.Grouping + "=" + f.Id));
            // COLOUR is not a known grouping, so the list is refused with a FaultException whose
            // detail code is INVALID_GROUP.
            var fault = Assert.Throws<System.ServiceModel.FaultException<ContentService.ContentServiceFault>>(
                () => ContentService.Filter.CreateFilterList("COLOUR:Red", ContentService.Language.en_US));
            Assert.Equal(ContentService.ContentServiceError.INVALID_GROUP, fault.Detail.ErrCode);
        }
    }
}
