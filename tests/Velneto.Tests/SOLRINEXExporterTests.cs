using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Xunit;

namespace Velneto.Tests
{
    // The SOLRINEX external interface agent (097): its order exporter sends an order to the SOLRERIO order service v2
    // (REST) of the shipped RPZenriTia settings (a stand-in on this machine): it creates the order, uploads its manifest
    // and its assets, then submits it, and reports the order's export status to its listeners.
    [Collection("SystemBase")]
    public class SOLRINEXExporterTests
    {
        static string CopyOfKioskSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "solrinex-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        // Runs the body in a fresh AppDomain over a copy of the kiosk's system base (the agent's settings are singletons).
        static void InKioskSystemBase(CrossAppDomainDelegate body)
        {
            var target = CopyOfKioskSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", target);
            var domain = AppDomain.CreateDomain("solrinex-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(target, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // A stand-in of the SOLRERIO order service on the port of the shipped RPZenriTia settings: the creation of an
        // order answers createStatus (and the order id SOL-1), every other call OK; it keeps each request and its body.
        static HttpListener SOLRERIOStandIn(string createStatus, List<string> requests, List<string> bodies)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8772/OrderService2/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                    var path = context.Request.Url.AbsolutePath;
                    lock (requests) { requests.Add(context.Request.HttpMethod + " " + path); bodies.Add(body); }
                    var text = path.EndsWith("/orders")
                        ? "{\"status\":{\"code\":\"" + createStatus + "\",\"text\":\"\"},\"result\":{\"orderId\":\"SOL-1\"}}"
                        : "{\"status\":{\"code\":\"OK\",\"text\":\"\"}}";
                    var answer = System.Text.Encoding.UTF8.GetBytes(text);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        // The agent the kiosk loads by the type name its settings give (ExternalInterfaceAgent\AgentType), exporting a hub order of one
        // picture (made here); the statuses it reports are kept in the domain's data "statuses", the address of its
        // exporter's order service v2 (SOAP, for Net2Retail fulfillers) in "orderService2".
        static void ExportAHubOrder()
        {
            var agent = (IExternalInterfaceAgent)Activator.CreateInstance(
                Type.GetType(Velneto.RetailPlatform.Config.Cfg.GetString("ExternalInterfaceAgent", "AgentType", "") + ", Velneto", true));
            var orderService2 = agent.OrderExporter.GetType().GetField("m_OrderService2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(agent.OrderExporter);
            AppDomain.CurrentDomain.SetData("orderService2", ((System.ServiceModel.Description.ServiceEndpoint)orderService2.GetType()
                .GetProperty("Endpoint").GetValue(orderService2, null)).Address.Uri.ToString());
            var statuses = new List<string>();
            agent.OrderExporter.ExportOrderStatusChange += (id, status, info) =>
                statuses.Add(id + " " + (int)status + (info != null && info.Contains("EIAException") ? " " + (int)((EIAException)info["EIAException"]).Error : ""));

            var picture = Path.Combine(Path.GetTempPath(), "solrinex-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 });
            var order = new Order();
            order.VelnetoOrderId = "4711";
            order.VelnetoExportOrderId = "EX-4711";
            order.OrderDateTime = DateTime.Now;
            order.Currency = "USD";
            order.Fulfiller = new Fulfiller
            {
                type = "hub", RetailerId = "R-7", FulfillerId = "F-9", Name = "Store", ApplicationName = "Kiosk", ApplicationVersion = "9.0",
                Address = new Address { AddressLine1 = "1 Main St", City = "Town", PostalCode = "12345", Country2Code = "US", Language2Code = "EN" }
            };
            order.AddAsset(new OrderAssetFile { FullPathName = picture, FileFormat = "JPEG", FileType = "IMAGE" });
            try
            {
                agent.OrderExporter.ExportOrder((IOrderToExport)order);
            }
            finally
            {
                File.Delete(picture);
            }
            AppDomain.CurrentDomain.SetData("statuses", string.Join("|", statuses));
        }

        // A hub order is created, its manifest and assets uploaded and it is submitted at the shipped REST address;
        // the exporter's order service v2 over SOAP (Net2Retail fulfillers) is at the shipped OrderService2URL.
        [Fact]
        public void TheExporterCreatesUploadsAndSubmitsAHubOrderAndReportsItExported()
        {
            var requests = new List<string>();
            var bodies = new List<string>();
            var listener = SOLRERIOStandIn("OK", requests, bodies);
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    ExportAHubOrder();
                    Assert.Equal("4711 " + (int)ExportOrderStatus.EXPORTED, AppDomain.CurrentDomain.GetData("statuses"));
                    Assert.Equal("http://localhost:8774/OrderService_v2_0", AppDomain.CurrentDomain.GetData("orderService2"));
                }));
                lock (requests)
                {
                    Assert.Equal(new[] { "POST /OrderService2/orders", "POST /OrderService2/orders/SOL-1/manifest",
                        "POST /OrderService2/orders/SOL-1/assets", "POST /OrderService2/orders/SOL-1/submit" }, requests.ToArray());
                    Assert.Contains("\"retailer\": \"R-7\"", bodies[0]);
                    Assert.Contains("EX-4711", bodies[1]);
                    Assert.Contains(Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 }), bodies[2]);
                }
            }
            finally
            {
                listener.Close();
            }
        }

        // When the service refuses to create the order, the export ends in error (the order is invalid) and nothing
        // more is sent.
        [Fact]
        public void TheExporterReportsAnErrorAndSendsNothingMoreWhenTheServiceRefusesTheOrder()
        {
            var requests = new List<string>();
            var bodies = new List<string>();
            var listener = SOLRERIOStandIn("INVALID_RETAILER", requests, bodies);
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    ExportAHubOrder();
                    Assert.Equal("4711 " + (int)ExportOrderStatus.ERROR + " " + (int)EIAError.EIA_ORDER_INVALID, AppDomain.CurrentDomain.GetData("statuses"));
                }));
                lock (requests) Assert.Equal(new[] { "POST /OrderService2/orders" }, requests.ToArray());
            }
            finally
            {
                listener.Close();
            }
        }

        // A stand-in of the LifePics web service (SOAP) on the port of the shipped RPLifePicsAgent settings: each call
        // answers one Response element with the given content (GetDealerProductList a 4x6 glossy print); it keeps the calls.
        static HttpListener LifePicsStandIn(List<string> calls, string submitAnswer)
        {
            var answers = new Dictionary<string, string>
            {
                { "BeginSession", "<SessionID>S-1</SessionID>" },
                { "GetDealerProductList", "<Product><PartnerProductCode>Print_4x6_Glossy</PartnerProductCode><ProductNumber>P46</ProductNumber><Description>4x6</Description></Product>" },
                { "GetCustomerNumber", "<CustomerID>C-9</CustomerID>" },
                { "UploadFile", "<ImageID>I-1</ImageID>" },
                { "AddToCart", "<Cart />" },
                { "SubmitOrder", submitAnswer },
                { "EndSession", "<Done />" },
            };
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8773/LPWebService/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                    var call = context.Request.Headers["SOAPAction"].Trim('"').Substring("https://api.lifepics.com/".Length);
                    lock (calls) calls.Add(call + (call == "AddToCart" ? " " + body.Contains("&lt;ImageID&gt;I-1&lt;/ImageID&gt;&lt;ProductNumber&gt;P46&lt;") : ""));
                    var answer = System.Text.Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + call +
                        "Response xmlns=\"https://api.lifepics.com\"><" + call + "Result><Response>" + answers[call] + "</Response></" + call + "Result></" + call + "Response></s:Body></s:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        // The LifePics agent, loaded as the kiosk loads its agent when ExternalInterfaceAgent\AgentType names it, exports
        // an order of one 4x6 glossy print (a picture made here): session, dealer product list, customer, upload, cart
        // with the product's LifePics number, order, end of session; it reports the order exported and accepted
        // (statuses kept in the domain's data "statuses").
        static void ExportALifePicsOrder()
        {
            Velneto.RetailPlatform.Config.Cfg.SetString("ExternalInterfaceAgent", "AgentType", "Velneto.RetailPlatform.LifePics.LifePicsAgent");
            var agent = (IExternalInterfaceAgent)Activator.CreateInstance(
                Type.GetType(Velneto.RetailPlatform.Config.Cfg.GetString("ExternalInterfaceAgent", "AgentType", "") + ", Velneto", true));
            var statuses = new List<string>();
            var done = new ManualResetEvent(false);
            agent.OrderExporter.ExportOrderStatusChange += (id, status, info) =>
            {
                lock (statuses) statuses.Add(id + " " + (int)status + (info != null && info.Contains("EIAException") ? " " + ((EIAException)info["EIAException"]).Message : ""));
                if (status == ExportOrderStatus.VALIDATED || status == ExportOrderStatus.ERROR) done.Set();
            };
            var picture = Path.Combine(Path.GetTempPath(), "lifepics-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 });
            var order = new Velneto.RetailPlatform.LifePics.LifePicsOrder { VelnetoExportOrderId = "EX-7" };
            order.AddProduct(new Velneto.RetailPlatform.LifePics.LifePicsPrintProduct { Height = 6, Width = 4, Finish = "Glossy", Quantity = 2, UploadFilePaths = new[] { picture } });
            try
            {
                agent.OrderExporter.ExportOrder((IOrderToExport)order);
                Assert.True(done.WaitOne(60000));
            }
            finally
            {
                File.Delete(picture);
            }
            lock (statuses) AppDomain.CurrentDomain.SetData("statuses", string.Join("|", statuses.Distinct()));
        }

        // The LifePics agent exports an order to the LifePics service; when the service answers the order with an
        // error, the export ends in error.
        [Fact]
        public void TheLifePicsAgentSendsAnOrderToLifePicsAndReportsAnErrorTheServiceAnswers()
        {
            var calls = new List<string>();
            var listener = LifePicsStandIn(calls, "<OrderID>LP-5</OrderID>");
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    ExportALifePicsOrder();
                    Assert.Equal("EX-7 " + (int)ExportOrderStatus.EXPORTING + "|EX-7 " + (int)ExportOrderStatus.EXPORTED + "|EX-7 " + (int)ExportOrderStatus.VALIDATED,
                        AppDomain.CurrentDomain.GetData("statuses"));
                }));
                lock (calls)
                    Assert.Equal(new[] { "BeginSession", "GetDealerProductList", "EndSession", "BeginSession", "GetCustomerNumber", "UploadFile",
                        "AddToCart True", "SubmitOrder", "EndSession" }, calls.ToArray());
            }
            finally
            {
                listener.Close();
            }
            listener = LifePicsStandIn(calls, "<Error>Unknown location</Error>");
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    ExportALifePicsOrder();
                    Assert.EndsWith("EX-7 " + (int)ExportOrderStatus.ERROR + " LifePics error: Unknown location", (string)AppDomain.CurrentDomain.GetData("statuses"));
                }));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
