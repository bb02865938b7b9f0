using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.ServiceModel;
using RpWorkerWrapper;
using Velneto.RetailPlatform.RemoteN2ROrderTracker;
using Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract;
using Velneto.RetailPlatform.BusinessObjects;
using Xunit;

namespace Velneto.Tests
{
    // Services, workers and the remaining tools. The workers run in the worker wrapper the way the order
    // flow runs them, on an order of the kiosk's DLX database (a copy of its system base, in a fresh AppDomain each,
    // since the business-object factory keeps its schema and connection for the life of a domain).
    [Collection("SystemBase")]
    public class ServicesHostTests
    {
        internal static string CopyOfKioskSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        static void InKioskSystemBase(CrossAppDomainDelegate body, string configurationFile = null)
        {
            var target = CopyOfKioskSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", target);
            var setup = AppDomain.CurrentDomain.SetupInformation;
            if (configurationFile != null)
                setup.ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configurationFile);
            var domain = AppDomain.CreateDomain("services-" + Guid.NewGuid().ToString("N"), null, setup);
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

        static object NewOrder(string orderNumber)
        {
            object orderId;
            var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
            if (orderNumber != null)
                order["orderNumber"] = orderNumber;
            order.Update(true);
            order.Dispose();
            return orderId;
        }

        // The order message sender (OMS, 289 OrderMessageSender) tells a customer who asked for a text message
        // (notificationFieldName phone2, as the customer info screen sets it) that the order is done, through the SMS
        // gateway of sets/MessageServices.xml (a stand-in on this machine); a cancelled order gets the problem message
        // and no completion message after it. The test hands the sender's event handlers the events.
        static int NewOrderOfCustomer(string orderNumber, string address, string notificationFieldName = "phone2")
        {
            object orderId;
            var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
            order["orderNumber"] = orderNumber;
            var customer = (IRow)order.AddChild("Customer");
            customer[notificationFieldName] = address;
            customer["notificationFieldName"] = notificationFieldName;
            order.Update(true);
            order.Dispose();
            return Convert.ToInt32(orderId);
        }

        // Hands the sender's event handlers the events (handler name, order id, ...), then lets it process them.
        static void OrderMessageSenderProcesses(params object[] events)
        {
            var type = typeof(Velneto.RetailPlatform.MessageServices.OrderMessageSender);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var sender = Activator.CreateInstance(type, true);
            type.GetField("mOrdersCanceled", flags).SetValue(sender,
                Activator.CreateInstance(type.Assembly.GetType("Velneto.RetailPlatform.MessageServices.OrderIdCollection"), "OrdersCanceled", null));
            type.GetField("mFlowNotifications", flags).SetValue(sender, new Velneto.RetailPlatform.MessageServices.FlowNotificationQueue());
            for (int i = 0; i < events.Length; i += 2)
                type.GetMethod((string)events[i], flags).Invoke(sender, new[] { events[i + 1] });
            type.GetMethod("ProcessFlowNotifications", flags).Invoke(sender, null);
        }

        [Fact]
        public void OrderMessageSenderTextsTheCustomerOfACompletedOrderAndOnlyTheProblemOfACancelledOne()
        {
            var messages = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();
            var gateway = new HttpListener();
            gateway.Prefixes.Add("http://localhost:28790/sms/");
            gateway.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = gateway.GetContext(); }
                    catch (Exception) { return; }
                    using (var reader = new StreamReader(context.Request.InputStream))
                        lock (messages) messages.Add(reader.ReadToEnd().Split('&').Select(f => f.Split('='))
                            .ToDictionary(f => f[0], f => Uri.UnescapeDataString(f[1].Replace('+', ' '))));
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    int completed = NewOrderOfCustomer("5001", "5551234");
                    int cancelled = NewOrderOfCustomer("5002", "5559876");
                    OrderMessageSenderProcesses("FlowEvents_OrderCompleted", completed, "FlowEvents_OrderCancelling", cancelled,
                        "FlowEvents_OrderCompleted", cancelled);
                }));
            }
            finally
            {
                gateway.Close();
            }
            Assert.Equal(2, messages.Count);
            Assert.Equal("5551234", messages[0]["to"]);
            Assert.Equal("Your photo order 5001 has been printed. Additional packaging time may be required.", messages[0]["message"]);
            Assert.Equal("5559876", messages[1]["to"]);
            Assert.Equal("There was a problem with your photo order 5002.", messages[1]["message"]);
        }

        // A stand-in of the SMTP server of sets/MessageServices.xml (this machine, port 28791): it keeps each message's
        // commands and DATA.
        static System.Text.StringBuilder SmtpStandIn(System.Net.Sockets.TcpListener server)
        {
            var mail = new System.Text.StringBuilder();
            server.Start();
            new Thread(() =>
            {
                try
                {
                    using (var client = server.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    using (var reader = new StreamReader(stream))
                    using (var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 localhost");
                        bool data = false;
                        for (string line; (line = reader.ReadLine()) != null; )
                        {
                            lock (mail) mail.AppendLine(line);
                            if (data && line != ".") continue;
                            data = line.StartsWith("DATA");
                            writer.WriteLine(data ? "354 go on" : line.StartsWith("QUIT") ? "221 bye" : "250 ok");
                        }
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return mail;
        }

        // OMS started as its program starts it (OrderMessageSender.Start: it follows the machine's flow controller) e-mails
        // a customer who asked for an e-mail (notificationFieldName email) the success message once the order that another
        // program (the kiosk, here another domain over the same system base) started on the flow controller is complete.
        [Fact]
        public void OrderMessageSenderEmailsTheCustomerOfAnOrderThatAnotherProgramCompleted()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var server = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 28791);
                var mail = SmtpStandIn(server);
                var kiosk = AppDomain.CreateDomain("kiosk-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    Velneto.RetailPlatform.MessageServices.OrderMessageSender.Start();
                    kiosk.SetData("order", NewOrderOfCustomer("5003", "shopper@localhost", "email"));
                    kiosk.DoCallBack(() => ((CyteRa.ICalbelorFlowController)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller"))
                        .StartOrder((int)AppDomain.CurrentDomain.GetData("order"), false));
                    for (int wait = 0; wait < 300 && !mail.ToString().Contains("Your photo order 5003 has been printed."); wait++)
                        Thread.Sleep(100);
                }
                finally
                {
                    FreshDomain.Unload(kiosk);
                    server.Stop();
                }
                string sent;
                lock (mail) sent = mail.ToString();
                Assert.Contains("RCPT TO:<shopper@localhost>", sent);
                Assert.Contains("Your photo order 5003 has been printed.", sent);
            }));
        }

        // The Net2Retail machine's order tracker: it takes the flow notifications of the orders it knows.
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        class OrderTrackerStandIn : IOrderTrackerUpdate
        {
            public readonly System.Collections.Generic.List<string> Notifications = new System.Collections.Generic.List<string>();

            public void QueueFlowNotification(FlowNotificationEvent evnt, int nOrderId)
            {
                if (nOrderId < 0)
                    throw new FaultException("unknown order");
                lock (Notifications) Notifications.Add(evnt + " " + nOrderId);
            }
        }

        // The remote Net2Retail order tracker (295 RemoteN2ROrderTracker) hands the flow events of an order on to the
        // order tracker of the Net2Retail machine (no slot settings: this machine), with the binding of the program's
        // App.config: the order's start and its packaging task go, another task is passed over, and an event that the
        // tracker does not take stays unsent. The message queue (MSMQ) that the events come through can't be had here:
        // the test hands the sender the events. The tracker stand-in runs in the
        // sender's domain: Mono's service dispatcher leaves its threads a completed TransactionScope, which dies with it.
        [Fact]
        public void RemoteOrderTrackerSendsTheOrdersStartAndPackagingToTheNet2RetailOrderTracker()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var tracker = new OrderTrackerStandIn();
                var host = new ServiceHost(tracker, new Uri("net.tcp://localhost:63005/OrderTracker/OrderTracker"));
                host.AddServiceEndpoint(typeof(IOrderTrackerUpdate), new NetTcpBinding(), "");
                host.Open();
                try
                {
                    var type = typeof(Velneto.RetailPlatform.RemoteN2ROrderTracker.RemoteN2ROrderTracker);
                    var send = type.GetMethod("SendMessageToN2ROrderTracker", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    var sender = new Velneto.RetailPlatform.RemoteN2ROrderTracker.RemoteN2ROrderTracker();
                    Func<FlowEventType, int, string, bool> Send = (eventType, orderId, task) => (bool)send.Invoke(sender,
                        new object[] { new FlowEventInfo { EventType = eventType, OrderId = orderId, TaskName = task } });
                    Assert.True(Send(FlowEventType.OrderStarted, 41, null));
                    Assert.True(Send(FlowEventType.TaskQueued, 41, "Printing"));
                    Assert.True(Send(FlowEventType.TaskComplete, 41, "Packaging"));
                    Assert.False(Send(FlowEventType.OrderCompleted, -1, null));
                }
                finally
                {
                    host.Close();
                }
                Assert.Equal(new[] { "ORDER_STARTED 41", "PACKAGING_COMPLETE 41" }, tracker.Notifications);
            }), "RemoteN2ROrderTracker.exe.config");
        }

        // The remote Net2Retail order tracker's program (295, its README command over a copy of the kiosk's system base) starts:
        // it follows the machine's flow controller (015's CalbelorFlowControllerClass, the stand-in) and starts its tracking
        // thread, whose first read of its MSMQ queue (ProcessMSMQFlowNotifications, MessageQueue.Peek) needs the RabbitMQ
        // broker of Mono's System.Messaging: with none here, that read ends the program.
        [Fact]
        public void RemoteOrderTrackerStartsAndStopsAtItsMessageQueueWithoutABroker()
        {
            var systemBase = CopyOfKioskSystemBase();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RemoteN2ROrderTracker.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            string output;
            using (var program = Process.Start(start))
            {
                output = program.StandardOutput.ReadToEnd() + program.StandardError.ReadToEnd();
                Assert.True(program.WaitForExit(60000));
            }
            Directory.Delete(systemBase, true);
            Assert.DoesNotContain("ole32", output);
            Assert.Contains("RemoteN2ROrderTracker.ProcessMSMQFlowNotifications", output);
            Assert.Contains("amqp", output);
        }

        // The order status service (290 OrderStatusWindowsService, its queue worker): an order's status, the XML that
        // its queue holds, is posted to the order status server of its settings (\OrderStatusService\ StatusURL, here a
        // stand-in on this machine that reads the body the way the worker reads a queued message). A server error (500)
        // comes back as its WebException, and the worker keeps the message for its retry timer. The queue is MSMQ, which
        // Mono has only through a RabbitMQ broker: the test hands the worker's UploadMessage the message.
        [Fact]
        public void OrderStatusMessageIsPostedToTheStatusServerAndKeptInTheQueueOnAServerError()
        {
            var posted = new System.Collections.Generic.List<string>();
            var server = new HttpListener();
            server.Prefixes.Add("http://localhost:28792/OrderStatus/");
            server.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); }
                    catch (Exception) { return; }
                    string got;
                    try
                    {
                        var message = (global::OrderStatusService.OrderStatusMessage)new System.Xml.Serialization.XmlSerializer(
                            typeof(global::OrderStatusService.OrderStatusMessage)).Deserialize(context.Request.InputStream);
                        got = message.OrderId + " " + message.Status;
                        context.Response.StatusCode = message.OrderId == "41" ? 200 : message.OrderId == "42" ? 500 : 404;
                    }
                    catch (InvalidOperationException e)
                    {
                        got = "unreadable: " + e.InnerException?.Message;
                        context.Response.StatusCode = 400;
                    }
                    lock (posted) posted.Add(context.Request.HttpMethod + " " + context.Request.ContentType + " " + got);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    var config = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config");
                    File.WriteAllText(Path.Combine(config, "master.xml"), File.ReadAllText(Path.Combine(config, "master.xml")).Replace("</MasterConfig>",
                        "<ConfigSetDef Name=\"OrderStatusService\" SetType=\"Xml\" Location=\"{config}\\sets\\OrderStatusService.xml\" Access=\"Full\" /></MasterConfig>"));
                    File.WriteAllText(Path.Combine(config, "sets", "OrderStatusService.xml"),
                        "<Configuration><Value Name=\"StatusURL\">http://localhost:28792/OrderStatus/</Value></Configuration>");

                    Assert.True(new global::OrderStatusService.OrderStatusMessage { OrderId = "41", Status = "Printed" }.Upload());
                    var error = Assert.Throws<WebException>(() => new global::OrderStatusService.OrderStatusMessage { OrderId = "42", Status = "Printed" }.Upload());
                    Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);

                    var type = typeof(global::OrderStatusWindowsService.IncomingQueue);
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    var keeping = new global::OrderStatusWindowsService.IncomingQueue();
                    type.GetMethod("UploadMessage", flags).Invoke(keeping, new object[] { new global::OrderStatusService.OrderStatusMessage { OrderId = "42", Status = "Shipped" } });
                    Assert.NotNull(type.GetField("_retryTimer", flags).GetValue(keeping));
                    keeping.Stop();
                }));
            }
            finally
            {
                server.Close();
            }
            Assert.Equal(new[]
            {
                "POST text/xml; charset=utf-8 41 Printed",
                "POST text/xml; charset=utf-8 42 Printed",
                "POST text/xml; charset=utf-8 42 Shipped",
            }, posted);
        }

        // The misc setup worker's setup task gives an order without an order number the last four digits of its id.
        [Fact]
        public void MiscSetupWorkerNumbersAnOrderThatHasNoNumber()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var orderId = NewOrder(null);
                var wrapper = new WorkerWrapper("RpMiscSetupWorker.RpMiscSetupWorker, Velneto");
                wrapper.InitComponent("");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "MiscSetup", 1, TimeSpan.FromSeconds(10), out reason));
                var order = (IRow)new BOFactory().GetBO("Order", orderId);
                var id = orderId.ToString();
                Assert.EndsWith(id.Length < 4 ? id.PadLeft(4, '0') : id.Substring(id.Length - 4), (string)order["orderNumber"]);
            }));
        }

        // The flow controller (the kiosk's permanent service) runs a recipe's tasks in turn, a task that a worker of the tree
        // does (sets/FlowController.xml Workers) through the worker wrapper: a task whose worker fails stops the order there:
        // TaskFailed, no later task, no completion; the order stays in process, that task in error in the order status
        // collection and the next one not started.
        [Fact]
        public void FlowStopsAnOrderInProcessAtATaskThatFails()
        {
            InKioskSystemBase(() => Run(() =>
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(@"FlowController\Workers", "NoSuchMassage", "RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
                var recipe = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config", "recipeFailing.xml");
                File.WriteAllText(recipe, "<recipe><task name=\"MiscSetup\" /><task name=\"NoSuchMassage\" /><task name=\"PrintOrderRendition\" />" +
                    "<controlLink source=\"MiscSetup\" target=\"NoSuchMassage\" /><controlLink source=\"NoSuchMassage\" target=\"PrintOrderRendition\" /></recipe>");
                var flow = (CyteRa.CalbelorFlowControllerStandIn)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller");
                var events = new System.Collections.Generic.List<string>();
                flow.TaskComplete += (id, provider, task) => { lock (events) events.Add("complete " + task); };
                flow.TaskFailed += (id, provider, task) => { lock (events) events.Add("failed " + task); };
                flow.OrderCompleted += id => { lock (events) events.Add("order complete"); };
                int orderId = Convert.ToInt32(NewOrder("1234"));

                flow.StartOrderWithRecipe(orderId, false, recipe);

                for (int wait = 0; wait < 100 && !events.Contains("failed NoSuchMassage"); wait++)
                    Thread.Sleep(100);
                Thread.Sleep(500);
                lock (events) Assert.Equal(new[] { "complete MiscSetup", "failed NoSuchMassage" }, events);
                Assert.Equal((int)OrderStatus.INPROCESS, Convert.ToInt32(((IRow)new BOFactory().GetBO("Order", orderId))["status"]));
                var entry = (EPXORDERSTATUSLib.IEpxOrderStatusEntry)((EPXORDERSTATUSLib.IEpxOrderStatusCollection)
                    Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus")).get_OrderStatusEntry(orderId);
                Assert.Equal(new[] { EPXRECIPELib.EpxTaskState.eTaskCompleted, EPXRECIPELib.EpxTaskState.EpxTaskError, EPXRECIPELib.EpxTaskState.eTaskReady }.Select(state => (int)state),
                    ((System.Collections.IEnumerable)entry.Tasks).Cast<EPXORDERSTATUSLib.EpxTaskInfoEntry>().Select(t => (int)(EPXRECIPELib.EpxTaskState)t.State));
            }));
        }

        // An order started paused waits; order management's cancel (the order status collection's Cancel) tells
        // OrderCancelling then OrderCancelled, records it cancelled in the DLX database and takes it out of the collection's
        // running orders,
        // and none of its tasks runs (the misc setup worker does not number it).
        [Fact]
        public void CancelledOrderLeavesTheFlowWithoutRunningItsTasks()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var flow = (CyteRa.CalbelorFlowControllerStandIn)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller");
                var collection = (EPXORDERSTATUSLib.IEpxOrderStatusCollection)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus");
                var events = new System.Collections.Generic.List<string>();
                flow.OrderCancelling += id => { lock (events) events.Add("cancelling"); };
                flow.OrderCancelled += (id, reason) => { lock (events) events.Add("cancelled"); };
                flow.TaskQueued += (id, provider, task) => { lock (events) events.Add("queued " + task); };
                int orderId = Convert.ToInt32(NewOrder(null));

                flow.StartOrder(orderId, true);
                Assert.NotNull(collection.get_OrderStatusEntry(orderId));
                Thread.Sleep(1000);
                collection.Cancel(orderId);
                Thread.Sleep(1000);

                lock (events) Assert.Equal(new[] { "cancelling", "cancelled" }, events);
                Assert.Empty(((System.Collections.IEnumerable)collection).Cast<object>());
                var order = (IRow)new BOFactory().GetBO("Order", orderId);
                Assert.Equal((int)OrderStatus.CANCELLED, Convert.ToInt32(order["status"]));
                Assert.True(order["orderNumber"] is DBNull || order["orderNumber"] == null);
            }));
        }

        // The document print worker, run by the wrapper, finishes the task of an order that holds none of its
        // factory's products, and fails the task of an order that is not in the database.
        [Fact]
        public void DocumentPrintWorkerFinishesAnOrderWithoutItsProductsAndFailsAMissingOrder()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var orderId = NewOrder("1234");
                var wrapper = new WorkerWrapper("RpDocumentPrintWorker.RpDocumentPrintWorker, Velneto");
                wrapper.InitComponent("");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "DocumentPrint", 1, TimeSpan.FromSeconds(10), out reason));
                Assert.False(wrapper.DoTask(999999, "DocumentPrint", 1, TimeSpan.FromSeconds(10), out reason));
                Assert.Equal(WorkerMessageNo.EFGeneralError, reason);
            }));
        }

        // A stand-in of the SOLRERIO order service on the port of the shipped RPZenriTia settings: it answers each
        // request with the status code given and keeps the requests.
        static HttpListener SOLRERIOStandIn(string statusCode, System.Collections.Generic.List<string> requests)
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
                    lock (requests) requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                    var answer = System.Text.Encoding.UTF8.GetBytes("{\"status\":{\"code\":\"" + statusCode + "\",\"text\":\"\"}}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        // An order of the fulfiller order SOL-4711 that the SOLRERIO order submitter worker has still to submit.
        static object NewOrderToSubmitToSOLRERIO()
        {
            object orderId;
            var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
            var attribute = ((IRowCollection)order.GetChild("OrderAttributeCollection")).AddRow();
            attribute["attributeName"] = "N2ROrderWithAssetURLSubmitted";
            attribute["attributeValue"] = "false";
            ((IRow)order.AddChild("Fulfiller"))["fulfillerOrderId"] = "SOL-4711";
            order.Update(true);
            order.Dispose();
            return orderId;
        }

        static string SOLRERIOSubmittedMark(object orderId)
        {
            var saved = (IRow)new BOFactory().GetBO("Order", orderId);
            var marks = ((IRowCollection)saved.GetChild("OrderAttributeCollection")).GetRows(true, "attributeName = 'N2ROrderWithAssetURLSubmitted'");
            return (string)marks[0]["attributeValue"];
        }

        // The SOLRERIO order submitter worker, run by the wrapper, submits the order's fulfiller order id to the SOLRERIO
        // order service of the shipped RPZenriTia settings (a stand-in answering OK) and marks the order's
        // N2ROrderWithAssetURLSubmitted attribute; a second task on the marked order sends nothing.
        [Fact]
        public void SOLRERIOOrderSubmitterWorkerSubmitsTheFulfillerOrderOnceAndMarksTheOrder()
        {
            var requests = new System.Collections.Generic.List<string>();
            var listener = SOLRERIOStandIn("OK", requests);
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    var orderId = NewOrderToSubmitToSOLRERIO();
                    var wrapper = new WorkerWrapper("RpSOLRERIOOrderSubmitterWorker.RpSOLRERIOOrderSubmitterWorker, Velneto");
                    wrapper.InitComponent("");
                    int reason;
                    Assert.True(wrapper.DoTask((int)orderId, "SOLRERIOSubmit", 1, TimeSpan.FromSeconds(10), out reason));
                    Assert.Equal("true", SOLRERIOSubmittedMark(orderId));
                    Assert.True(wrapper.DoTask((int)orderId, "SOLRERIOSubmit", 1, TimeSpan.FromSeconds(10), out reason));
                }));
                lock (requests) Assert.Equal(new[] { "POST /OrderService2/orders/SOL-4711/submit" }, requests.ToArray());
            }
            finally
            {
                listener.Close();
            }
        }

        // When the service refuses the submission (a status other than OK), the task fails and the order stays unmarked,
        // so that the next task submits it again.
        [Fact]
        public void SOLRERIOOrderSubmitterWorkerFailsTheTaskAndKeepsTheOrderUnmarkedWhenTheServiceRefuses()
        {
            var requests = new System.Collections.Generic.List<string>();
            var listener = SOLRERIOStandIn("ORDER_NOT_FOUND", requests);
            try
            {
                InKioskSystemBase(() => Run(() =>
                {
                    var orderId = NewOrderToSubmitToSOLRERIO();
                    var wrapper = new WorkerWrapper("RpSOLRERIOOrderSubmitterWorker.RpSOLRERIOOrderSubmitterWorker, Velneto");
                    wrapper.InitComponent("");
                    int reason;
                    Assert.False(wrapper.DoTask((int)orderId, "SOLRERIOSubmit", 1, TimeSpan.FromSeconds(10), out reason));
                    Assert.Equal("false", SOLRERIOSubmittedMark(orderId));
                }));
                lock (requests) Assert.Single(requests);
            }
            finally
            {
                listener.Close();
            }
        }

        // The order massager worker does a task of its settings (RpOrderMassagerWorker.xml) with the massager they name:
        // MultiPageProductLengthFixer has nothing to fix in an order while no multi-page product is set up for it; a task
        // that the settings lack fails.
        [Fact]
        public void OrderMassagerWorkerDoesTheTaskOfItsSettingsAndFailsAnUnknownTask()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var orderId = NewOrder("1234");
                var wrapper = new WorkerWrapper("RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
                wrapper.InitComponent("");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "MultiPageProductLengthFixer", 1, TimeSpan.FromSeconds(10), out reason));
                Assert.False(wrapper.DoTask((int)orderId, "NoSuchMassage", 1, TimeSpan.FromSeconds(10), out reason));
            }));
        }

        // The order massager worker's LocalizeCTSFiles task localizes the parts of the products its settings name (here
        // CAL1, its PartType parts): an order without them has nothing to localize; an order with one goes to the
        // part's CTS file, which a product of this kiosk's schema does not name (no SpecFileName), so the task fails.
        [Fact]
        public void LocalizeCtsFilesTaskLocalizesOnlyTheProductsOfItsSettings()
        {
            InKioskSystemBase(() => Run(() =>
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(@"RpOrderMassagerWorker\Tasks\LocalizeCTSFiles\Products", "CAL1", "AttributeName = 'PartType'");
                var wrapper = new WorkerWrapper("RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
                wrapper.InitComponent("");
                int reason;
                Assert.True(wrapper.DoTask((int)NewOrder("1234"), "LocalizeCTSFiles", 1, TimeSpan.FromSeconds(10), out reason));

                object orderId;
                var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
                var product = ((IProductCollection)order.GetChild("ProductCollection")).AddRow();
                product["productIdentifier"] = product["orderedProductIdentifier"] = "CAL1";
                var attribute = ((IRowCollection)product.GetChild("ProductAttributeCollection")).AddRow();
                attribute["AttributeName"] = "PartType";
                attribute["AttributeValue"] = "Page";
                order.Update(true);
                order.Dispose();
                Assert.False(wrapper.DoTask((int)orderId, "LocalizeCTSFiles", 1, TimeSpan.FromSeconds(10), out reason));
            }));
        }

        // The summary print worker's DeleteLocalSummaryPrints task takes only the order summary prints (business object
        // SummaryPrintSpec, which this kiosk's schema has not) out of the order: an order's print stays and the task
        // succeeds; a task of an order that is not in the database fails. (Its InitComponent, which reads the print
        // fulfiller's name from the configuration COM server and then releases it, can't run here: the server's stand-in
        // is no COM object, and Mono's Marshal.ReleaseComObject throws for it; the task needs nothing it reads.)
        [Fact]
        public void SummaryPrintWorkerKeepsAnOrdersPrintsWhenDeletingItsSummaryPrintsAndFailsAMissingOrder()
        {
            InKioskSystemBase(() => Run(() =>
            {
                object orderId;
                var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
                ((IProductCollection)order.GetChild("ProductCollection")).AddRow()["productIdentifier"] = "4x6";
                order.Update(true);
                order.Dispose();
                var wrapper = new WorkerWrapper("RpSummaryPrintWorker.SummaryPrintWorker, Velneto");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "DeleteLocalSummaryPrints", 1, TimeSpan.FromSeconds(10), out reason));
                var saved = (IRow)new BOFactory().GetBO("Order", orderId);
                var left = ((IRowCollection)saved.GetChild("ProductCollection")).GetRows(true, "");
                Assert.Equal(new[] { "4x6" }, left.Select(product => (string)product["productIdentifier"]).ToArray());
                Assert.False(wrapper.DoTask(999999, "DeleteLocalSummaryPrints", 1, TimeSpan.FromSeconds(10), out reason));
            }));
        }

        // The summary print worker's ThermalReceipt task (settings written here, as the shipped ones leave it off: the value
        // that enables it, the receipt layout, the kiosk's, and the pricing helper its block builders read; the device
        // RECEIPTPRINTEXPORTERDEVICE) prints the order's receipt on the receipt print exporter device, which writes each
        // page as a picture in the order's folder of the customer assets. (Adding each page to the order as a print finds
        // the pages as "<folder>\\page_image_N.jpg", a Windows path, so no page is added here.)
        [Fact]
        public void SummaryPrintWorkersThermalReceiptPrintsTheOrdersReceiptIntoTheOrdersFolder()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var systemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
                var sets = Path.Combine(systemBase, "config", "sets");
                File.WriteAllText(Path.Combine(sets, "DeviceManager.xml"), File.ReadAllText(Path.Combine(sets, "DeviceManager.xml")).Replace("</Configuration>",
                    "<Key Name=\"RECEIPTPRINTEXPORTERDEVICE\"><Value Name=\"Class\">Velneto.RetailPlatform.ReceiptPrintExporterDevice.ReceiptPrintExporterDevice, Velneto</Value>" +
                    "<Value Name=\"PrivateDatastore\">ReceiptPrinterDevicePrivate</Value></Key></Configuration>"));
                File.WriteAllText(Path.Combine(sets, "SummaryPrintWorker.xml"), File.ReadAllText(Path.Combine(sets, "SummaryPrintWorker.xml")).Replace("</Configuration>",
                    "<Value Name=\"ThermalReceiptEnabledValueName\">SummaryPrintWorker\\ThermalReceipt</Value><Value Name=\"ThermalReceipt\">true</Value>" +
                    "<Value Name=\"ThermalReceiptLayoutFile\">KpkReceiptLayoutFile</Value><Key Name=\"ReceiptBlockBuilderData\"><Key Name=\"pricing-helper\">" +
                    "<Value Name=\"Assembly\">Velneto</Value><Value Name=\"Type\">Velneto.PM.AppObjects.PricingHelper</Value></Key></Key></Configuration>"));
                var orderId = NewOrder("1234");
                var wrapper = new WorkerWrapper("RpSummaryPrintWorker.SummaryPrintWorker, Velneto");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "ThermalReceipt", 1, TimeSpan.FromSeconds(30), out reason));
                var page = Path.Combine(systemBase, "customer", "Order_" + orderId, "page_image_1.jpg");
                using (var image = System.Drawing.Image.FromFile(page))
                    Assert.True(image.Height > 0);
            }));
        }

        // A Cumulus service operation (278, TorvaDor) as the RSS web services ask who calls them: the kind of the call's
        // credentials (from its Authorization header), the app they name and whether they are valid for customer-7.
        [ServiceContract]
        public interface ICumulusCaller
        {
            [OperationContract]
            string Caller();
        }

        public class CumulusCaller : ICumulusCaller
        {
            public string Caller()
            {
                var credentials = TorvaDor.CredentialsFactory.GetCredentials();
                return credentials.GetType().Name + " " + TorvaDor.CumulusCredentials.CurrentAppId + " " + credentials.AreValidForUser("customer-7");
            }
        }

        // The answers of that operation, hosted on this machine, to a SOAP call with each Authorization header given.
        static string[] CallCumulusService(params string[] authorizations)
        {
            const string address = "http://localhost:28911/CumulusCaller";
            var host = new ServiceHost(typeof(CumulusCaller), new Uri(address));
            host.AddServiceEndpoint(typeof(ICumulusCaller), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                return authorizations.Select(authorization =>
                {
                    var request = (HttpWebRequest)WebRequest.Create(address);
                    request.Method = "POST";
                    request.ContentType = "text/xml; charset=utf-8";
                    request.Headers["SOAPAction"] = "\"http://tempuri.org/ICumulusCaller/Caller\"";
                    request.Headers[HttpRequestHeader.Authorization] = authorization;
                    var body = System.Text.Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><Caller xmlns=\"http://tempuri.org/\" /></s:Body></s:Envelope>");
                    using (var stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                    using (var response = request.GetResponse())
                        return System.Xml.Linq.XDocument.Load(response.GetResponseStream()).Descendants(System.Xml.Linq.XName.Get("CallerResult", "http://tempuri.org/")).Single().Value;
                }).ToArray();
            }
            finally { host.Close(); }
        }

        static string Basic(string user, string password)
        {
            return "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(user + ":" + password));
        }

        // The apps the Cumulus services trust (set TrustSettings, key TrustedUsers\<app>), written into the system base.
        static void WriteTrustSettings(string trustedUsers)
        {
            var config = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config");
            File.WriteAllText(Path.Combine(config, "sets", "TrustSettings.xml"), "<Configuration><Key Name=\"TrustedUsers\">" + trustedUsers + "</Key></Configuration>");
            var master = Path.Combine(config, "master.xml");
            File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                "<ConfigSetDef Name=\"TrustSettings\" SetType=\"Xml\" Location=\"{config}\\sets\\TrustSettings.xml\" /></MasterConfig>"));
        }

        static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        // Who calls a Cumulus service: a trusted app by its basic credentials (here the app it stands in for), valid for no
        // one customer; an app that signed a customer in before (CumulusAuthTokenFactory: the auth token kept in the object
        // store), by the token's SOA token as its password, valid for that customer only; an app by a customer's bearer
        // token (a JWT signed RS256), valid for its customer once the signature checks out against the identity provider's
        // keys (SOAPrivate\Identity: each policy's metadata names the keys' address; a stand-in provider here). A password
        // that is neither the app's nor a token, and a bearer token of another signature, are not valid. (One test, one
        // service host: Mono crashes on a second HTTP service host in another domain.)
        [Fact]
        public void CumulusCallsAreTheirAppsAndValidOnlyForTheCustomerOfTheirTokenOrSignature()
        {
            InKioskSystemBase(() => Run(() =>
            {
                WriteTrustSettings("<Key Name=\"KIOSK\"><Value Name=\"credentials\">secret</Value><Value Name=\"impersonate\">STORE</Value></Key>");
                var soa = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config", "sets", "SOAPrivate.xml");
                File.WriteAllText(soa, File.ReadAllText(soa).Replace("</Configuration>",
                    "<Key Name=\"Identity\"><Value Name=\"Tenant\">velneto</Value><Value Name=\"PolicyIds\">signin</Value>" +
                    "<Value Name=\"MetadataEndpointFormat\">http://localhost:28912/{0}/{1}/metadata</Value>" +
                    "<Value Name=\"SecurityTokensAutoRefreshIntervalInHours\">24</Value></Key></Configuration>"));
                TorvaDor.CumulusAuthToken token7, token8;
                string soaToken;
                TorvaDor.CumulusAuthTokenFactory.CreateAuthTokenAndSoaToken("fb-7", "customer-7", "facebook", "photos", out token7, out soaToken);
                TorvaDor.CumulusAuthTokenFactory.CreateAuthTokenAndSoaToken("fb-8", "customer-8", "facebook", "photos", out token8, out soaToken);
                using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(2048))
                {
                    var key = rsa.ExportParameters(false);
                    var provider = new HttpListener();
                    provider.Prefixes.Add("http://localhost:28912/");
                    provider.Start();
                    new Thread(() =>
                    {
                        try
                        {
                            while (true)
                            {
                                var context = provider.GetContext();
                                var answer = System.Text.Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/velneto/signin/metadata"
                                    ? "{\"jwks_uri\":\"http://localhost:28912/keys\"}"
                                    : "{\"keys\":[{\"kid\":\"k1\",\"use\":\"sig\",\"kty\":\"RSA\",\"n\":\"" + Base64Url(key.Modulus) + "\",\"e\":\"" + Base64Url(key.Exponent) + "\"}]}");
                                context.Response.OutputStream.Write(answer, 0, answer.Length);
                                context.Response.Close();
                            }
                        }
                        catch (Exception) { }
                    }) { IsBackground = true }.Start();
                    try
                    {
                        var exp = (int)(DateTime.UtcNow.AddHours(1) - new DateTime(1970, 1, 1)).TotalSeconds;
                        var jwt = Base64Url(System.Text.Encoding.UTF8.GetBytes("{\"typ\":\"JWT\",\"alg\":\"RS256\",\"kid\":\"k1\"}")) + "." +
                            Base64Url(System.Text.Encoding.UTF8.GetBytes("{\"exp\":" + exp + ",\"iss\":\"https://login.example/\",\"aud\":\"MOBILE\",\"oid\":\"customer-7\"}"));
                        var signature = rsa.SignData(System.Text.Encoding.UTF8.GetBytes(jwt), "SHA256");
                        Assert.Equal(new[]
                        {
                            "TrustedUserCredentials STORE False", "InvalidCredentials  False",
                            "TokenBasedCredentials MOBILE True", "TokenBasedCredentials MOBILE False",
                            "BearerTokenCredentials MOBILE True", "BearerTokenCredentials  False",
                        }, CallCumulusService(Basic("KIOSK", "secret"), Basic("KIOSK", "wrong"),
                            Basic("MOBILE", token7.SOAToken), Basic("MOBILE", token8.SOAToken),
                            "Bearer " + jwt + "." + Base64Url(signature), "Bearer " + jwt + "." + Base64Url(new byte[signature.Length])));
                    }
                    finally { provider.Close(); }
                }
            }));
        }

        // A worker that the wrapper did not initialize refuses the task with the wrapper's reason for that.
        [Fact]
        public void OrderMassagerWorkerRefusesATaskBeforeItIsInitialized()
        {
            var wrapper = new WorkerWrapper("RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
            int reason;
            Assert.False(wrapper.DoTask(1, "MultiPageProductLengthFixer", 1, TimeSpan.FromSeconds(1), out reason));
            Assert.Equal((int)WorkerStatus.iNOTINITIALIZED, reason);
        }

        // The process launcher starts the command line it is given (the program, then its arguments) ...
        [Fact]
        public void ProcessLauncherStartsTheProgramWithItsArguments()
        {
            var file = Path.Combine(Path.GetTempPath(), "launched-" + Guid.NewGuid().ToString("N"));
            Launch("\"/bin/sh\" -c \"echo launched > " + file + "\"");
            for (int i = 0; i < 50 && !File.Exists(file); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("launched", File.ReadAllText(file).Trim());
        }

        // ... and refuses an empty one.
        [Fact]
        public void ProcessLauncherRefusesAnEmptyCommandLine()
        {
            var e = Assert.ThrowsAny<Exception>(() => Launch("   "));
            Assert.Equal("Empty command line string", e.Message);
        }

        // A remoting server configured from a remoting settings file that isn't there fails (it returned as if configured).
        [Fact]
        public void RemotingServerConfiguredFromAMissingSettingsFileFails()
        {
            var file = Path.Combine(Path.GetTempPath(), "remoting-" + Guid.NewGuid().ToString("N") + ".config");
            Assert.Throws<FileNotFoundException>(() => new Velneto.RetailPlatform.Network.RemotingServerHelper().ConfigureServer(file));
        }

        // HttpProxyIPR, started as its own program, answers the IPR connector's connectivity check on the port of its
        // settings (config/sets/HttpProxyIPR.xml) while no phone session has been lost.
        [Fact]
        public void HttpProxyIPRAnswersTheConnectivityCheckOnItsPort()
        {
            var systemBase = CopyOfKioskSystemBase();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HttpProxyIPR.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            using (var proxy = Process.Start(start))
            {
                try
                {
                    HttpStatusCode? status = null;
                    for (int i = 0; i < 100 && status == null && !proxy.HasExited; i++)
                    {
                        try
                        {
                            var request = (HttpWebRequest)WebRequest.Create("http://localhost:8765/Connector/ConnectivityCheck");
                            request.Timeout = 2000;
                            using (var response = (HttpWebResponse)request.GetResponse())
                                status = response.StatusCode;
                        }
                        catch (WebException) { Thread.Sleep(200); }
                    }
                    Assert.Equal(HttpStatusCode.OK, status);
                }
                finally
                {
                    if (!proxy.HasExited)
                        proxy.Kill();
                    proxy.WaitForExit(5000);
                    try { Directory.Delete(systemBase, true); } catch (IOException) { }
                }
            }
        }

        // The upload service host, started as its own program, stores a JPEG that the project's own client of the
        // service (RpUploadServiceImplRef, the REST biometric ID service's service reference) uploads on the endpoint of
        // the host's App.config in the upload folder of its settings (SOAPrivate) and answers the id of the image it made
        // of it; a content type it has no maker for is refused with its fault.
        [Fact]
        public void UploadServiceHostStoresAnUploadedJpegAndRefusesOtherContentTypes()
        {
            var systemBase = CopyOfKioskSystemBase();
            var uploads = Path.Combine(systemBase, "uploads");
            Directory.CreateDirectory(uploads);
            var settings = Path.Combine(systemBase, "config", "sets", "SOAPrivate.xml");
            File.WriteAllText(settings, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(settings),
                "<Value Name=\"Path\">[^<]*</Value>", "<Value Name=\"Path\">" + uploads + "</Value>"));
            var jpeg = new MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(40, 30))
                bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            using (var host = StartProgram("RpUploadServiceImplHost.exe", systemBase))
            {
                try
                {
                    var binding = new System.ServiceModel.BasicHttpBinding { TransferMode = System.ServiceModel.TransferMode.Streamed, MaxReceivedMessageSize = 67108864 };
                    var address = new System.ServiceModel.EndpointAddress("http://localhost:8770/RpUploadServiceImpl");
                    RpUploadServiceImplRef.Types.UploadServiceImplClient client = null;
                    string id = null, resourceType = null, url;
                    for (int i = 0; i < 100 && id == null && !host.HasExited; i++)
                    {
                        jpeg.Position = 0;
                        client = new RpUploadServiceImplRef.Types.UploadServiceImplClient(binding, address);
                        try { id = client.Upload(null, "image/jpeg", null, jpeg.Length, jpeg, out resourceType, out url); }
                        catch (System.ServiceModel.CommunicationException e) when (!(e is System.ServiceModel.FaultException)) { client.Abort(); Thread.Sleep(200); }
                    }
                    Assert.NotNull(id);
                    Assert.Equal("Images", resourceType);
                    Assert.False(string.IsNullOrEmpty(id));
                    var stored = Assert.Single(Directory.GetFiles(uploads));
                    Assert.Equal(jpeg.ToArray(), File.ReadAllBytes(stored));

                    var fault = Assert.Throws<System.ServiceModel.FaultException<RpUploadServiceImplRef.Types.UploadServiceImplFault>>(() =>
                        client.Upload(null, "text/plain", null, 4, new MemoryStream(new byte[4]), out resourceType, out url));
                    Assert.Equal(RpUploadServiceImplRef.Types.ErrorCode.INVALID_CONTENT_TYPE, fault.Detail.ErrCode);
                    client.Abort();
                }
                finally
                {
                    StopProgram(host, systemBase);
                }
            }
        }

        // The biometric ID service host, started as its own program, lists to the project's own client of the service
        // (RpBiometricIDServiceImplRef, the REST biometric ID service's service reference), on the endpoint of the host's
        // App.config, the ID documents of its settings (config/sets/BiometricIDImage.xml) by country; a country with no
        // documents is refused with the service's fault.
        [Fact]
        public void BiometricIDServiceHostListsTheDocumentTypesOfItsSettingsAndRefusesAnUnknownCountry()
        {
            var systemBase = CopyOfKioskSystemBase();
            using (var host = StartProgram("RpBiometricIDServiceImplHost.exe", systemBase))
            {
                try
                {
                    var address = new System.ServiceModel.EndpointAddress("http://localhost:8771/RpBiometricIDServiceImpl");
                    RpBiometricIDServiceImplRef.Types.BiometricIDServiceImplClient client = null;
                    System.Collections.Generic.Dictionary<string, RpBiometricIDServiceImplRef.Types.BiometricIDDocumentType[]> documents = null;
                    for (int i = 0; i < 100 && documents == null && !host.HasExited; i++)
                    {
                        client = new RpBiometricIDServiceImplRef.Types.BiometricIDServiceImplClient(new System.ServiceModel.BasicHttpBinding(), address);
                        try { documents = client.AvailableDocumentTypes(null, "de"); }
                        catch (System.ServiceModel.CommunicationException e) when (!(e is System.ServiceModel.FaultException)) { client.Abort(); Thread.Sleep(200); }
                    }
                    Assert.NotNull(documents);
                    var country = Assert.Single(documents);
                    Assert.Equal("DEU", country.Key);
                    Assert.Equal(new[] { "NationalIDCard", "Passport" }, country.Value.Select(d => d.DocumentType).OrderBy(d => d));
                    Assert.All(country.Value, d => Assert.Equal("DEU", d.CountryCode));
                    Assert.All(country.Value, d => Assert.Equal(new[] { "Adult", "Child" }, d.AgeBrackets));

                    var fault = Assert.Throws<System.ServiceModel.FaultException<RpBiometricIDServiceImplRef.Types.BiometricIDImplFault>>(() =>
                        client.AvailableDocumentTypes("XYZ", "de"));
                    Assert.Equal(RpBiometricIDServiceImplRef.Types.BiometricIDImplError.INVALID_COUNTRY_CODE, fault.Detail.ErrCode);
                    client.Abort();
                }
                finally
                {
                    StopProgram(host, systemBase);
                }
            }
        }

        // The biometric ID service host makes the ID photo of an image uploaded through the upload service host (both
        // on one system base; the tests run under a display, which its first Create renders through): Create analyses
        // it (the stand-in grader grades at random and may refuse it: it is tried again), Preview renders it, SetCrop
        // crops it and OrderBiometricID orders it, through the service's own contract.
        [Fact]
        public void BiometricIDServiceHostMakesPreviewsCropsAndOrdersTheIDPhotoOfAnUploadedImage()
        {
            var systemBase = CopyOfKioskSystemBase();
            var uploads = Path.Combine(systemBase, "uploads");
            Directory.CreateDirectory(uploads);
            var settings = Path.Combine(systemBase, "config", "sets", "SOAPrivate.xml");
            File.WriteAllText(settings, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(settings),
                "<Value Name=\"Path\">[^<]*</Value>", "<Value Name=\"Path\">" + uploads + "</Value>"));
            var jpeg = new MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(600, 800))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    g.Clear(System.Drawing.Color.LightBlue);
                bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            using (var uploadHost = StartProgram("RpUploadServiceImplHost.exe", systemBase))
            using (var host = StartProgram("RpBiometricIDServiceImplHost.exe", systemBase))
            {
                try
                {
                    var binding = new System.ServiceModel.BasicHttpBinding { TransferMode = System.ServiceModel.TransferMode.Streamed, MaxReceivedMessageSize = 67108864 };
                    string resourceId = null, resourceType, url;
                    for (int i = 0; i < 100 && resourceId == null && !uploadHost.HasExited; i++)
                    {
                        jpeg.Position = 0;
                        var upload = new RpUploadServiceImplRef.Types.UploadServiceImplClient(binding, new System.ServiceModel.EndpointAddress("http://localhost:8770/RpUploadServiceImpl"));
                        try { resourceId = upload.Upload(null, "image/jpeg", null, jpeg.Length, jpeg, out resourceType, out url); }
                        catch (System.ServiceModel.CommunicationException e) when (!(e is System.ServiceModel.FaultException)) { upload.Abort(); Thread.Sleep(200); }
                    }
                    Assert.NotNull(resourceId);

                    var factory = new System.ServiceModel.ChannelFactory<RpBiometricIDServiceImpl.IBiometricIDServiceImpl>(
                        new System.ServiceModel.BasicHttpBinding { MaxReceivedMessageSize = 67108864 }, "http://localhost:8771/RpBiometricIDServiceImpl");
                    var service = factory.CreateChannel();
                    BiometricIDServiceSchema.BiometricIDImage photo = null;
                    for (int i = 0; i < 100 && photo == null && !host.HasExited; i++)
                    {
                        try { photo = service.Create("Passport", "DEU", 0, resourceId); }
                        catch (System.ServiceModel.FaultException<RpBiometricIDServiceImpl.BiometricIDImplFault> e) when (e.Detail.ErrClass == RpBiometricIDServiceImpl.BiometricIDErrorClass.BAD_INPUT) { }
                        catch (System.ServiceModel.CommunicationException e) when (!(e is System.ServiceModel.FaultException)) { ((System.ServiceModel.ICommunicationObject)service).Abort(); service = factory.CreateChannel(); Thread.Sleep(200); }
                    }
                    Assert.NotNull(photo);
                    Assert.Equal(resourceId, photo.SourceImageResourceId);

                    using (var preview = new System.Drawing.Bitmap(new MemoryStream(service.Preview(photo.Id, 300, 300))))
                        Assert.True(preview.Width <= 300 && preview.Height <= 300 && preview.Width > 0);
                    // a crop of the passport photo's 35:45 in the 600x800 image's pixels
                    Assert.Equal(photo.Id, service.SetCrop(photo.Id, new BiometricIDServiceSchema.CropROI { X = 0.1, Y = 0.1, W = 0.5, H = 0.5 * 600 * 45 / (800 * 35.0) }).Id);
                    Assert.False(string.IsNullOrEmpty(service.OrderBiometricID(photo.Id, 1, false, null)));
                    factory.Abort();
                }
                finally
                {
                    StopProgram(uploadHost, systemBase);
                    StopProgram(host, systemBase);
                }
            }
        }

        // A host program of the test's folder, started on a system base.
        internal static Process StartProgram(string exe, string systemBase)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            var program = Process.Start(start);
            program.BeginOutputReadLine();
            program.BeginErrorReadLine();
            return program;
        }

        internal static void StopProgram(Process program, string systemBase)
        {
            if (!program.HasExited)
                program.Kill();
            program.WaitForExit(5000);
            try { Directory.Delete(systemBase, true); } catch (IOException) { }
        }

        // The database tools: each runs as its own program on a copy of the kiosk's system base, in a
        // folder of its own (they write their backups under the current folder's "c:\temp\work\...").
        static int RunProgram(string exe, string systemBase, string workingDirectory, out string output, params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " +
                string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            using (var program = Process.Start(start))
            {
                output = program.StandardOutput.ReadToEnd();
                Assert.True(program.WaitForExit(120000), exe + " did not end");
                return program.ExitCode;
            }
        }

        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // MergeConfiguration saves the settings groups it is given (-s:) into the folder it is given (-p:), one
        // folder a group; without arguments it prints its usage.
        [Fact]
        public void MergeConfigurationSavesTheGivenSettingsGroupAndPrintsItsUsageWithoutArguments()
        {
            var systemBase = CopyOfKioskSystemBase();
            var saved = Path.Combine(systemBase, "saved");
            string output;
            try
            {
                Assert.Equal(0, RunProgram("MergeConfiguration.exe", systemBase, systemBase, out output, "-s:StartupServices", "-p:" + saved));
                Assert.Contains("Service.TimeSync", File.ReadAllText(Path.Combine(saved, "StartupServices", "StartList.xml")));
                RunProgram("MergeConfiguration.exe", systemBase, systemBase, out output);
                Assert.StartsWith("Usage: MergeConfiguration", output);
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // InstallPromoBorders installs the borders of a border CD's databases (-i FOLDER): a folder without them is
        // refused (said when verbose, -v); an install without its folder prints the usage.
        [Fact]
        public void InstallPromoBordersRefusesAFolderWithoutTheBorderDatabasesAndPrintsItsUsage()
        {
            var systemBase = CopyOfKioskSystemBase();
            var cd = Path.Combine(systemBase, "bordercd");
            Directory.CreateDirectory(cd);
            string output;
            try
            {
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SPRING", "-i", cd, "-v", "-nomanifest");
                Assert.Contains("Error - couldn't find Border files", output);
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SPRING", "-x");
                Assert.Contains("Usage:  InstallPromoBorders promotionName", output);
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // Two promotions' borders as the border install writes them (078 CDBorder): each creative's ProductInfo row (the
        // borders' product family, 28), its virtual product with its border CD's name and its category; the SPRING
        // promotion's has its folder.
        internal static void AddBorders(string systemBase)
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO [ProductInfo] ([ProductIdentifier], [UIName], [SpecFileName], [ProductUsage], [ProductFamily], " +
                        "[UsageUIName], [Language], [PageWidth], [PageHeight], [ImageHoleCount], [IsHidden], [IsVirtual]) VALUES " +
                        "('SpringBorder1', 'Spring', '{content-root}\\borders\\Spring\\SpringBorder1.cts', 'Prints', 28, 'SPRING', 'all', 6, 4, 1, 0, 0)," +
                        "('V_Spring', 'Spring', '{content-root}\\borders\\Spring\\SpringBorder1.cts', 'Prints', 28, 'SPRING', 'all', 6, 4, 1, 0, 1)," +
                        "('WinterBorder1', 'Winter', '{content-root}\\borders\\Winter\\WinterBorder1.cts', 'Prints', 28, 'WINTER', 'all', 6, 4, 1, 0, 0)," +
                        "('V_Winter', 'Winter', '{content-root}\\borders\\Winter\\WinterBorder1.cts', 'Prints', 28, 'WINTER', 'all', 6, 4, 1, 0, 1);" +
                        "INSERT INTO [VirtualToRepresentedProductXRef] ([VirtualProductIdentifier], [RepresentedProductIdentifier]) VALUES " +
                        "('V_Spring', 'SpringBorder1'), ('V_Winter', 'WinterBorder1');" +
                        "INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES " +
                        "('Seasons', 'SpringBorder1', 1), ('Seasons', 'V_Spring', 1), ('Seasons', 'WinterBorder1', 2);" +
                        "INSERT INTO [VirtualCreativeProperties] ([VirtualProductIdentifier], [BorderCDName]) VALUES ('V_Spring', 'Spring Borders'), ('V_Winter', 'Winter Borders');";
                    cmd.ExecuteNonQuery();
                }
            }
            Directory.CreateDirectory(Path.Combine(systemBase, "content", "borders", "Spring"));
        }

        static string BorderRows(string systemBase)
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "SELECT [ProductIdentifier] || ':' || [IsHidden] FROM [ProductInfo] WHERE [ProductFamily] = 28 AND NOT [IsVirtual] " +
                        "UNION ALL SELECT 'virtual ' || [VirtualProductIdentifier] FROM [VirtualCreative]";
                    var rows = new System.Collections.Generic.List<string>();
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(reader.GetString(0));
                    rows.Sort(StringComparer.Ordinal);
                    return string.Join(" ", rows);
                }
            }
        }

        // InstallPromoBorders PROMO -hide hides the borders of that promotion (the creative products of CreativeCollection
        // whose UsageUIName it is), -show shows them again, -d (verbose, no manifest) deletes them, their virtual creatives
        // and their folder; another promotion's borders stay as they are.
        [Fact]
        public void InstallPromoBordersHidesShowsAndDeletesThePromotionsBorders()
        {
            var systemBase = CopyOfKioskSystemBase();
            string output;
            try
            {
                AddBorders(systemBase);
                Assert.Equal(0, RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SPRING", "-hide"));
                Assert.Equal("SpringBorder1:1 WinterBorder1:0 virtual V_Spring virtual V_Winter", BorderRows(systemBase));
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SPRING", "-show");
                Assert.Equal("SpringBorder1:0 WinterBorder1:0 virtual V_Spring virtual V_Winter", BorderRows(systemBase));
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SPRING", "-d", "-v", "-nomanifest");
                Assert.Equal("WinterBorder1:0 virtual V_Winter", BorderRows(systemBase));
                Assert.False(Directory.Exists(Path.Combine(systemBase, "content", "borders", "Spring")));
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // A border CD's files as the border install reads them (078 BorderCDAccessor): Borders.txt naming the CD, the
        // creatives' catalogue (VelnetoCreatives.mdb) and their texts (VelnetoText.mdb), SQLite files as the OleDb
        // stand-in reads Access databases, and the border's folder (its CTS spec and thumbnail).
        internal static string MakeBorderCd(string cd)
        {
            var border = Path.Combine(cd, "Borders", "Seasons", "4PSummer");
            Directory.CreateDirectory(border);
            File.WriteAllText(Path.Combine(cd, "Borders.txt"), "[BorderCD]\r\nSummer Borders\r\n");
            foreach (var db in new[] {
                "VelnetoCreatives.mdb|CREATE TABLE [Creative Catalog] ([Creative ID], [Language], [Owner App], [Installer App], " +
                    "[Minimum Aspect Ratio], [Maximum Aspect Ratio], [Enabled], [Creative Type], [Creative Name], [Category Name], " +
                    "[Sort Order], [Link to Creative Folder]); INSERT INTO [Creative Catalog] VALUES ('4PSummer', 'all', 'Prints', " +
                    "'Prints', '1.4', '1.6', 'True', '28', 'Summer', 'Seasons', '1', 'D:\\Borders\\Seasons\\4PSummer')",
                "VelnetoText.mdb|CREATE TABLE [Messages] ([Message Description], [English - US]); INSERT INTO [Messages] VALUES ('Summer', 'Summer sun')" })
                using (var connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(cd, db.Split('|')[0])))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = db.Split('|')[1];
                        cmd.ExecuteNonQuery();
                    }
                }
            File.WriteAllText(Path.Combine(border, "4PSummer.xml"), "<CTSFile Label=\"4PSummer\"><Canvas Label=\"Page\" Width=\"6\" Height=\"4\">" +
                "<Layer Label=\"Layer0\" Width=\"5\" Height=\"3\" /></Canvas></CTSFile>");
            using (var thumbnail = new System.Drawing.Bitmap(60, 40))
                thumbnail.Save(Path.Combine(border, "4PSummer.101"), System.Drawing.Imaging.ImageFormat.Png);
            return cd;
        }

        // InstallPromoBorders installs the borders of a border CD's folder (-i FOLDER, verbose, no manifest): each creative
        // product of the promotion (ProductInfo, UsageUIName the promotion), its virtual product and its folder under the
        // kiosk's borders; -hide then hides it and -d deletes it, its virtual product, their rows and its folder.
        [Fact]
        public void InstallPromoBordersInstallsTheBordersOfABorderCdFolder()
        {
            var systemBase = CopyOfKioskSystemBase();
            var installed = Path.Combine(systemBase, "content", "borders", "Seasons", "4PSummer");
            string output;
            try
            {
                Assert.Equal(0, RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SUMMER", "-i",
                    MakeBorderCd(Path.Combine(systemBase, "bordercd")), "-v", "-nomanifest"));
                Assert.Equal("4PSummer:0 virtual CV_PSummer", BorderRows(systemBase));
                Assert.True(File.Exists(Path.Combine(installed, "4PSummer.xml")));
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SUMMER", "-hide");
                Assert.Equal("4PSummer:1 virtual CV_PSummer", BorderRows(systemBase));
                RunProgram("InstallPromoBorders.exe", systemBase, systemBase, out output, "SUMMER", "-d", "-v", "-nomanifest");
                Assert.Equal("", BorderRows(systemBase));
                Assert.Empty(SearchStarterUpdaterTests.Sql(systemBase, "SELECT [ProductIdentifier] FROM [CategoryToProductXRef] WHERE [CategoryName] = 'Seasons' " +
                    "UNION ALL SELECT [VirtualProductIdentifier] FROM [VirtualCreativeProperties] UNION ALL SELECT [VirtualProductIdentifier] FROM [VirtualToRepresentedProductXRef]"));
                Assert.False(Directory.Exists(installed));
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // DVDmusicSave backs up the categories of the DVDMUSIC category group, and the group itself, for an upgrade.
        [Fact]
        public void DVDmusicSaveBacksUpTheCategoriesOfTheDvdMusicGroup()
        {
            var systemBase = CopyOfKioskSystemBase();
            try
            {
                using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
                {
                    db.Open();
                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "INSERT INTO [CategoryGroupXref] ([GroupName], [CategoryName]) VALUES ('DVDMUSIC', 'JazzForDvds');" +
                            "INSERT INTO [Category] ([CategoryName], [UIName]) VALUES ('JazzForDvds', 'Jazz');" +
                            "INSERT INTO [Category] ([CategoryName], [UIName]) VALUES ('NotMusic', 'Other');";
                        cmd.ExecuteNonQuery();
                    }
                }
                string output;
                RunProgram("DVDmusicSave.exe", systemBase, systemBase, out output);
                var saved = Path.Combine(systemBase, @"c:\temp\work\DVDmusicSave\");
                var categories = File.ReadAllText(Path.Combine(saved, "Category.xml"));
                Assert.Contains("JazzForDvds", categories);
                Assert.DoesNotContain("NotMusic", categories);
                Assert.Contains("DVDMUSIC", File.ReadAllText(Path.Combine(saved, "CategoryGroupXRef.xml")));
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // BordersUpgradeSave backs up the categories of the BORDER category group, and the group itself, before an upgrade.
        [Fact]
        public void BordersUpgradeSaveBacksUpTheCategoriesOfTheBorderGroup()
        {
            var systemBase = CopyOfKioskSystemBase();
            try
            {
                using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
                {
                    db.Open();
                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "INSERT INTO [CategoryGroupXref] ([GroupName], [CategoryName]) VALUES ('BORDER', 'SpringBorders');" +
                            "INSERT INTO [Category] ([CategoryName], [UIName]) VALUES ('SpringBorders', 'Spring');" +
                            "INSERT INTO [Category] ([CategoryName], [UIName]) VALUES ('NotBorders', 'Other');";
                        cmd.ExecuteNonQuery();
                    }
                }
                string output;
                RunProgram("BordersUpgradeSave.exe", systemBase, systemBase, out output);
                var saved = Path.Combine(systemBase, @"c:\temp\work\BorderSettings\");
                var categories = File.ReadAllText(Path.Combine(saved, "Category.xml"));
                Assert.Contains("SpringBorders", categories);
                Assert.DoesNotContain("NotBorders", categories);
                Assert.Contains("BORDER", File.ReadAllText(Path.Combine(saved, "CategoryGroupXRef.xml")));
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // PriceDownloader (294) downloads the kiosk's prices from the SOLRERIO cloud pricing server of the shipped
        // SolrerioPricing settings (a stand-in on this machine), imports the bands of the items the kiosk sells into
        // the Price table and confirms the import with the list's ETag; the next run sends the ETag back, and a
        // Not Modified answer keeps the cached list. A kiosk without a K number ends with 2; an option it does not
        // know ends with 1 (ERR_USAGE) after its error and usage, without asking the server.
        [Fact]
        public void PriceDownloaderImportsTheCloudPricesAndConfirmsTheImport()
        {
            var systemBase = CopyOfKioskSystemBase();
            var requests = new System.Collections.Generic.List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8772/pricing/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    lock (requests) requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + context.Request.Headers["If-None-Match"] + body);
                    if (context.Request.Headers["If-None-Match"] == "\"v1\"")
                        context.Response.StatusCode = 304;
                    else if (context.Request.HttpMethod == "GET")
                    {
                        context.Response.Headers["ETag"] = "\"v1\"";
                        var prices = System.Text.Encoding.UTF8.GetBytes("<PriceableItems><PriceableItem PID=\"4x6Print\">" +
                            "<Band><Max>99</Max><FlatFee>0</FlatFee><UnitPrice>0.35</UnitPrice></Band>" +
                            "<Band><Max>unlimited</Max><FlatFee>0</FlatFee><UnitPrice>0.29</UnitPrice></Band></PriceableItem>" +
                            "<PriceableItem PID=\"NotSoldHere\"><Band><UnitPrice>1</UnitPrice></Band></PriceableItem></PriceableItems>");
                        context.Response.OutputStream.Write(prices, 0, prices.Length);
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            string output;
            try
            {
                Assert.Equal(2, RunProgram("PriceDownloader.exe", systemBase, systemBase, out output));
                var retailer = Path.Combine(systemBase, "config", "sets", "RetailerSettingsValues.xml");
                File.WriteAllText(retailer, File.ReadAllText(retailer).Replace("<Value Name=\"Knumber\"></Value>", "<Value Name=\"Knumber\">K-1234</Value>"));
                Assert.Equal(0, RunProgram("PriceDownloader.exe", systemBase, systemBase, out output));
                using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
                {
                    db.Open();
                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "SELECT MinQty || ':' || SolePriceInMoolah FROM Price WHERE PriceableItemId = '4x6Print' ORDER BY MinQty";
                        var bands = new System.Collections.Generic.List<string>();
                        using (var reader = cmd.ExecuteReader())
                            while (reader.Read()) bands.Add(reader.GetString(0));
                        Assert.Equal(new[] { "1:35", "100:29" }, bands.ToArray());
                    }
                }
                Assert.Equal(0, RunProgram("PriceDownloader.exe", systemBase, systemBase, out output));
                Assert.Equal(1, RunProgram("PriceDownloader.exe", systemBase, systemBase, out output, "/z"));
                Assert.Contains("ERROR: Invalid option: /z", output);
                Assert.Contains("USAGE: PriceDownloader [ /d | /f | /c |/r | /e | /p | /m | /nc ]", output);
                Assert.Contains("Exit Code: ERR_USAGE", output);
                lock (requests)
                {
                    Assert.Equal(3, requests.Count);
                    Assert.Equal("GET /pricing/device/1234/US ", requests[0]);
                    Assert.StartsWith("POST /pricing/device/1234/import ", requests[1]);
                    Assert.Contains("\"etag\":\"\\\"v1\\\"\"", requests[1]);
                    Assert.Contains("\"status\":\"SUCCESS\"", requests[1]);
                    Assert.Equal("GET /pricing/device/1234/US \"v1\"", requests[2]);
                }
            }
            finally
            {
                listener.Stop();
                Directory.Delete(systemBase, true);
            }
        }

        // The network test (082 TestMain, its own program) prints the adapter that the AutoNetwork rules of its system
        // base pick (this machine's), its IP address and whether DHCP gives it, then waits for a line before ending.
        [Fact]
        public void NetworkTestPrintsTheAdapterItsRulesPickAndItsAddress()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            const string program = "apps/NetworkTest";
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, program)))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetworkTest.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = Path.Combine(dir.FullName, program, "systembase");
            using (var test = Process.Start(start))
            {
                test.StandardInput.WriteLine();
                var output = test.StandardOutput.ReadToEnd();
                Assert.True(test.WaitForExit(60000), "NetworkTest did not end");
                var ip = System.Text.RegularExpressions.Regex.Match(output, @"IP Address: (\S+)").Groups[1].Value;
                IPAddress address;
                Assert.True(IPAddress.TryParse(ip, out address), output);
                Assert.Contains(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces(),
                    n => n.GetIPProperties().UnicastAddresses.Any(u => u.Address.Equals(address)));
                Assert.Matches(@"DHCP enabled: (True|False)", output);
            }
        }

        // HubCatMan exports the hub catalog's manifest and tables; a kiosk that is no satellite of a hub has no
        // catalog of its own to export (NOT_SATELLITE), but the manifest is written and /seqnum reads its version
        // sequence number back; without arguments it prints its options and ends with 1.
        [Fact]
        public void HubCatManExportsTheManifestWhoseSequenceNumberSeqnumReadsBack()
        {
            var systemBase = CopyOfKioskSystemBase();
            var hub = Path.Combine(systemBase, "hub");
            string output;
            try
            {
                Assert.Equal(2, RunProgram("HubCatMan.exe", systemBase, systemBase, out output, "/export", hub));
                Assert.Contains("NOT_SATELLITE", output);
                Assert.True(File.Exists(Path.Combine(hub, "HubCatalogManifest.xml")));
                Assert.Equal(0, RunProgram("HubCatMan.exe", systemBase, systemBase, out output, "/seqnum", hub));
                Assert.Matches(@"^\d{14}\r?\n", output);
                Assert.Equal(1, RunProgram("HubCatMan.exe", systemBase, systemBase, out output));
                Assert.Contains("USAGE: HubCatMan", output);
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // LoadSettings loads the settings groups of a saved settings folder (-inputdir) into the kiosk's settings;
        // a folder that is not there ends with 1.
        [Fact]
        public void LoadSettingsLoadsASavedSettingsGroupAndRefusesAMissingFolder()
        {
            var systemBase = CopyOfKioskSystemBase();
            var saved = Path.Combine(systemBase, "saved");
            Directory.CreateDirectory(Path.Combine(saved, "StartupServices"));
            File.WriteAllText(Path.Combine(saved, "StartupServices", "StartList.xml"),
                "<CfgExport><Version Name=\"StartList\">1.0</Version><AddKey Name=\"StartupModules\\StartList\">" +
                "<AddValue Name=\"Service.TimeSync\">7</AddValue></AddKey></CfgExport>");
            string output;
            try
            {
                Assert.Equal(0, RunProgram("LoadSettings.exe", systemBase, systemBase, out output, "-inputdir", saved));
                var startList = System.Xml.Linq.XDocument.Load(Path.Combine(systemBase, "config", "sets", "StartupModules.xml"));
                Assert.Equal("7", startList.Root.Element("Key").Elements("Value").Single(v => (string)v.Attribute("Name") == "Service.TimeSync").Value);
                Assert.Equal(1, RunProgram("LoadSettings.exe", systemBase, systemBase, out output, "-inputdir", Path.Combine(systemBase, "none")));
                Assert.Contains("Source Directory Not found", output);
            }
            finally { Directory.Delete(systemBase, true); }
        }

        // The document helper (173 PdfManager2): the scanned pages (JPEG files made here) become one PDF page each, which
        // its page count query reads back; a file that is no PDF gives a negative count (its error).
        [Fact]
        public void PdfManager2MakesAPdfOfThePagesAndCountsThemAndANonPdfGivesAnError()
        {
            var dir = Path.Combine(Path.GetTempPath(), "pdfmanager-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var pages = new System.Collections.Generic.List<string>();
                for (int i = 0; i < 2; i++)
                {
                    var page = Path.Combine(dir, "page" + i + ".jpg");
                    using (var bitmap = new System.Drawing.Bitmap(85, 110))
                        bitmap.Save(page, System.Drawing.Imaging.ImageFormat.Jpeg);
                    pages.Add(page);
                }
                var manager = new Velneto.MITETEC.Helpers.PdfManager2();
                var pdf = Path.Combine(dir, "Document_01.pdf");
                Assert.True(manager.CreatePDF(pages, Velneto.MITETEC.Helpers.DocumentPageSize.Letter, pdf));
                Assert.Equal(2, manager.GetNumberOfPages2(pdf, null));
                Assert.True(manager.GetNumberOfPages2(pages[0], null) < 0);
            }
            finally { Directory.Delete(dir, true); }
        }

        // The flow controller launches a service through the launcher's IEpxLaunch.Launch(name, command line).
        static void Launch(string commandLine)
        {
            var launcher = Activator.CreateInstance(Type.GetType("RpProcessLauncher.RpProcessLauncher, Velneto", true));
            try { launcher.GetType().GetMethod("Launch").Invoke(launcher, new object[] { "service", commandLine, null, null }); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
