using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Velneto.Tests
{
    // HttpProxyIPR (244), started as its own program on the port of its settings (8765): the IPR connector
    // talks to it on localhost, the phone on the Wi-Fi server address that the connector's OpenSession names
    // (127.0.0.1 here, the phone's address too).
    [Collection("SystemBase")]
    public class HttpProxyIPRTests
    {
        const string Connector = "http://localhost:8765/Connector/";
        const string Phone = "http://127.0.0.1:8765/Phone/";

        static HttpWebResponse Send(string method, string url, string body = null, string guid = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Proxy = null;
            request.KeepAlive = false;
            request.Timeout = 20000;
            if (guid != null)
                request.Headers["Kiosk-GUID"] = guid;
            if (body != null)
            {
                request.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try { return (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
        }

        static string Read(HttpWebResponse response)
        {
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        // The session job: the connector opens a session naming the phone; its GetVersion command waits in the command
        // queue until the phone fetches it (GET /Phone/RequestCommand) and answers it under its Kiosk-GUID
        // (POST /Phone/Version); the connector's OpenSession then answers the phone's reply. CloseSession ends the
        // session: the phone listener stops (ConnectivityHalted turns from 408 to 200).
        [Fact]
        public void ASessionCarriesTheConnectorsCommandToThePhoneAndBackUntilClosed()
        {
            WithProxy(() =>
            {
                var open = Task.Run(() => Send("POST", Connector + "OpenSession", "ClientList=127.0.0.1&Server=127.0.0.1"));
                string guid = null, command = null;
                for (int i = 0; i < 50 && guid == null; i++)
                {
                    try
                    {
                        using (var response = Send("GET", Phone + "RequestCommand"))
                        {
                            var body = Read(response);
                            if (body.Contains("GetVersion"))
                            {
                                guid = response.Headers["Kiosk-GUID"];
                                command = body;
                            }
                        }
                    }
                    catch (WebException) { }
                    if (guid == null)
                        Thread.Sleep(200);
                }
                Assert.Contains("\"CommandType\":\"GetVersion\"", command);
                using (var halted = Send("GET", Connector + "ConnectivityHalted"))
                    Assert.Equal(HttpStatusCode.RequestTimeout, halted.StatusCode);

                using (var answer = Send("POST", Phone + "Version", "{ \"PhoneVersion\":\"2.1\" }", guid))
                    Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                Assert.True(open.Wait(20000), "OpenSession got no answer");
                Assert.Equal(HttpStatusCode.OK, open.Result.StatusCode);
                Assert.Equal("{ \"PhoneVersion\":\"2.1\" }", Read(open.Result));

                using (var close = Send("GET", Connector + "CloseSession"))
                    Assert.Equal(HttpStatusCode.OK, close.StatusCode);
                using (var halted = Send("GET", Connector + "ConnectivityHalted"))
                    Assert.Equal(HttpStatusCode.OK, halted.StatusCode);
            });
        }

        // The phone ends a session (POST /Phone/UserTermination) while the connector's command still waits in the
        // queue: the command is let go, the phone listener stops (ConnectivityHalted 200) and the connectivity check
        // reports the session lost (408). The queue handed out the same failed command forever and the session never ended.
        [Fact]
        public void ThePhonesUserTerminationLetsTheWaitingCommandGoAndReportsTheSessionLost()
        {
            WithProxy(() =>
            {
                var open = Task.Run(() => Send("POST", Connector + "OpenSession", "ClientList=127.0.0.1&Server=127.0.0.1"));
                HttpStatusCode? terminated = null, halted = null;
                for (int i = 0; i < 50 && terminated != HttpStatusCode.OK; i++, Thread.Sleep(200))
                    using (var response = Send("POST", Phone + "UserTermination", ""))
                        terminated = response.StatusCode;
                Assert.Equal(HttpStatusCode.OK, terminated);
                Assert.True(open.Wait(20000), "OpenSession was not let go");
                for (int i = 0; i < 50 && halted != HttpStatusCode.OK; i++, Thread.Sleep(200))
                    using (var response = Send("GET", Connector + "ConnectivityHalted"))
                        halted = response.StatusCode;
                Assert.Equal(HttpStatusCode.OK, halted);
                using (var check = Send("GET", Connector + "ConnectivityCheck"))
                    Assert.Equal(HttpStatusCode.RequestTimeout, check.StatusCode);
            });
        }

        // HttpProxyIPR started on a copy of the kiosk's system base, once it answers its connectivity check.
        static void WithProxy(System.Action body)
        {
            var systemBase = ServicesHostTests.CopyOfKioskSystemBase();
            using (var proxy = ServicesHostTests.StartProgram("HttpProxyIPR.exe", systemBase))
            {
                try
                {
                    HttpStatusCode? check = null;
                    for (int i = 0; i < 100 && check == null && !proxy.HasExited; i++)
                    {
                        try { using (var response = Send("GET", Connector + "ConnectivityCheck")) check = response.StatusCode; }
                        catch (WebException) { Thread.Sleep(200); }
                    }
                    Assert.Equal(HttpStatusCode.OK, check);
                    body();
                }
                finally
                {
                    ServicesHostTests.StopProgram(proxy, systemBase);
                }
            }
        }
    }
}
