/*
 * Measures network responsiveness from the command line. Main picks a mode from the arguments.
 * PingServer resolves a target through GetServerURL and times repeated HTTP requests or ICMP
 * pings, while uploadDownloadToServer times repeated downloads of two fixed images. Each attempt
 * is timed with a Stopwatch that is started, stopped and reset around the single network call. The
 * integer average over all attempts is rated GOOD below 10000 ms, POOR below 30000 ms and BAD
 * otherwise. Messages go through DisplayOutput to both the console and the log, while stack traces
 * from caught exceptions go only to the log.
 */
using System;
using System.Net;
using System.Text;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using System.Net.NetworkInformation;

namespace NetSpeedTest
{
    class NetSpeedTest
    {
        /// <summary>
        /// Static logger shared by every call; DisplayOutput and all the catch blocks write to it.
        /// </summary>
        private static LoggingHelper _logger = new LoggingHelper("NetSpeedTest");
        private const string RBMSERVERLOC = "RemoteMgrSettingsValues\\RemoteMgrSettingsValues";
        private const string GIFTINGSERVERLOC = "RPZenriTia";
        private const string N2RSERVERLOC = "SolrerioInformation\\request\\production";
        private const string RBMSERVERKEY = "RM Server Name";
        private const string GIFTINGSERVERKEY = "OrderService2RESTURL.PROD";
        private const string N2RSERVERKEY = "domain";
        private const string CUMULUSSERVERKEY = "";
        /// <summary>
        /// SERVERCONFIG and FILE are assigned only in the RBM case of GetServerURL and read only by
        /// its error message. On a failure they therefore show whatever an earlier RBM lookup left,
        /// or their initial values.
        /// </summary>
        private static string SERVERCONFIG = "";
        private static string FILE = "";

        private NetSpeedTest()
        {
        }

        private static void Main(string[] args)
        {
            string serverToPing = "";
            int pingCount = 1;

            NetSpeedTest nst = new NetSpeedTest();

            // Mode words are compared after ToUpper, so ping, Ping and PING all match. The same
            // pingCount variable is the repeat count for both modes and stays 1 when no count is
            // given.
            if (args.Length > 0)
            {
                if (args[0].ToUpper().Equals("PING"))
                {
                    serverToPing = args[1];
                    if (args.Length > 2) {
                        pingCount = Convert.ToInt32(args[2]);
                    }
                    nst.PingServer(serverToPing, pingCount);
                } else if (args[0].ToUpper().Equals("DOWNLOAD"))
                {
                    if (args.Length > 1)
                    {
                        pingCount = Convert.ToInt32(args[1]);
                    }
                    nst.uploadDownloadToServer(pingCount);
                }
                else
                {
                    Console.WriteLine("Usage: NetSpeedTest [ping RBM|SOLRERIO|Cumulus|<address>] | [download] [<count>]");
                    Console.WriteLine("    With no arguments, NetSpeedTest will ping RBM, SOLRERIO, and Cumulus once each.");
                    Console.WriteLine("    The download option will try to download a 500KB and a 1MB image from RBM.");
                    Console.WriteLine("    Examples:");
                    Console.WriteLine("       NetSpeedTest ping RBM 20");
                    Console.WriteLine("       NetSpeedTest ping 127.0.0.1");
                    Console.WriteLine("       NetSpeedTest ping http://www.company.example 10");
                    Console.WriteLine("       NetSpeedTest download 10");
                }
            } else
            {
                // With no arguments each named server is tried exactly once, since pingCount is
                // still 1.
                nst.PingServer("RBM", pingCount);
                nst.PingServer("SOLRERIO", pingCount);
                nst.PingServer("CUMULUS", pingCount);
            }
        }

        public void DisplayOutput(string outputMessage)
        {
            Console.WriteLine(outputMessage);
            _logger.LogInfo(outputMessage);
        }

        /// <summary>
        /// Resolves a server name to the address PingServer should contact by switching on the
        /// upper-cased name. For RBM the configured value is read, and a blank value falls back to
        /// the built-in address. Any exception is reported, and the method returns whatever
        /// serverUrl held at that point.
        /// </summary>
        public string GetServerURL(string serverToConnect)
        {
            string serverUrl = "";

            try
            {
                DisplayOutput("Pinging " + serverToConnect + "...");
                switch (serverToConnect.ToUpper())
                {
                    case "RBM":
                        // Retrieve RBM server from configuration
                        serverUrl = Cfg.GetString(RBMSERVERLOC, RBMSERVERKEY, "");
                        if (serverUrl.Equals("")) {
                            serverUrl = "http://www.remoteservices.example";
                        }
                        SERVERCONFIG = RBMSERVERKEY;
                        FILE = RBMSERVERLOC;
                        break;
                    case "SOLRERIO":
                        serverUrl = "https://ws.fulfillment.example/vasp2/rest/application.wadl";
                        break;
                    case "CUMULUS":
                        serverUrl = "https://moments.example/test/";
                        break;
                    default:
                        // Unknown names are treated as addresses; the http prefix test in
                        // PingServer then decides which protocol is used.
                        serverUrl = serverToConnect;
                        break;
                }
                _logger.LogInfo("URL obtained from config for server " + serverToConnect + ": " + serverUrl + ".");
            } catch (Exception e) {
                DisplayOutput("Unable to find server configuration setting " + SERVERCONFIG + " in file " + FILE + ".");
                _logger.LogInfo(e.StackTrace);
            }
            return serverUrl;
        }

        /// <summary>
        /// Returns early, without printing an average, when no network interface is available.
        /// </summary>
        public void PingServer(string serverToPing, int pingCount)
        {
            string serverUrl = "";
            string outputStr = "";
            long totalConnectTime = 0;
            long avgTime = 0;

            try
            {
                // Check to make sure the network is connected
                if (NetworkInterface.GetIsNetworkAvailable() == false)
                {
                    DisplayOutput("Network cable not connected.");
                    return;
                }

                // Get required URL
                serverUrl = GetServerURL(serverToPing);
                if (serverUrl == null) {
                    DisplayOutput("Incorrect server name " + serverToPing + ".");
                    return;
                }

                Stopwatch sp = new Stopwatch();

                // Execute this code if HTTP
                if ((serverUrl.ToLower().StartsWith("http")))
                {
                    for (int i = 0; i < pingCount; i++)
                    {
                        WebRequest request = WebRequest.Create(serverUrl);

                        // Only GetResponse falls inside the timed window, so building the request
                        // is excluded. The Reset at the end of each round keeps
                        // ElapsedMilliseconds per attempt rather than cumulative.
                        sp.Start();
                        WebResponse response = request.GetResponse();
                        sp.Stop();
                        response.Close();

                        if (response == null) {
                            DisplayOutput("Unable to ping server " + serverToPing + ".");
                        }
                        DisplayOutput("Time to ping the " + serverToPing + " server: " + sp.ElapsedMilliseconds + "ms");
                        totalConnectTime += sp.ElapsedMilliseconds;
                        sp.Reset();
                    }
                }
                else // Execute this code if not HTTP
                {
                    for (int i = 0; i < pingCount; i++)
                    {
                        Ping pingSender = new Ping();

                        sp.Start();
                        PingReply reply = pingSender.Send(serverUrl);
                        sp.Stop();
                        pingSender.Dispose();

                        // A non-success reply is reported, but its elapsed time is still printed
                        // and added to the total, so a timed-out echo raises the average.
                        if (reply.Status != IPStatus.Success) {
                            DisplayOutput("Unable to ping " + serverToPing + ".");
                        }
                        DisplayOutput("Time to ping " + serverToPing + ": " + sp.ElapsedMilliseconds + "ms");
                        totalConnectTime += sp.ElapsedMilliseconds;
                        sp.Reset();
                    }
                }

                // Integer division truncates: three pings of 120, 80 and 101 ms total 301 and
                // average 100 ms, which rates GOOD. A pingCount of 0 skips the loops and makes
                // this division throw DivideByZeroException, which the catch below reports as
                // Unable to ping.
                avgTime = totalConnectTime / pingCount;
                if (avgTime >= 0 && avgTime < 10000) {
                    outputStr = "GOOD";
                } else if (avgTime >= 10000 && avgTime < 30000) {
                    outputStr = "POOR";
                } else {
                    outputStr = "BAD";
                }
                DisplayOutput(serverToPing + ": average connection speed (" + pingCount + ") times is " + avgTime + "ms: " + outputStr);
            } catch (Exception e) {
                DisplayOutput("Unable to ping " + serverToPing + ".");
                _logger.LogInfo(e.StackTrace);
            }
        }

        /// <summary>
        /// Runs the 500KB and then the 1MB download test with one WebClient. Each test has its own
        /// try, so a failure in the first still lets the second run.
        /// </summary>
        public void uploadDownloadToServer(int pingCount)
        {
            string outputStr = "";
            long totalConnectTime = 0;
            long avgTime = 0;

            try
            {
                Stopwatch sp = new Stopwatch();
                WebClient webClient = new WebClient();
                // DefaultCredentials supplies the current user's Windows credentials if the server
                // asks for authentication.
                webClient.Credentials = CredentialCache.DefaultCredentials;

                Uri remoteServerFile = new Uri("http://remoteservices.example/ConnectTest/contest1.jpg");
                try
                {
                    for (int i = 0; i < pingCount; i++)
                    {
                        sp.Start();
                        // DownloadData reads the whole body into memory; the bytes are discarded
                        // and only the elapsed time is kept.
                        webClient.DownloadData(remoteServerFile);
                        sp.Stop();

                        if (pingCount == 1) {
                            DisplayOutput("Time required to download the 500KB file once: " + sp.ElapsedMilliseconds + "ms.");
                        } else {
                            DisplayOutput("Time required to download the 500KB file: " + sp.ElapsedMilliseconds + "ms.");
                        }
                        totalConnectTime += sp.ElapsedMilliseconds;
                        sp.Reset();
                    }

                    avgTime = totalConnectTime / pingCount;

                    if (avgTime >= 0 && avgTime < 10000) {
                        outputStr = "GOOD";
                    } else if (avgTime >= 10000 && avgTime < 30000) {
                        outputStr = "POOR";
                    } else {
                        outputStr = "BAD";
                    }
                    DisplayOutput("Average download speed for the 500KB test image is " + avgTime + "ms: " + outputStr);
                }
                catch (WebException e)
                {
                    // Any WebException from the downloads, whether an HTTP error status or a
                    // connection failure, lands here with the not-found message. Other exceptions,
                    // including the average division throwing when the count is 0, fall to the
                    // general catch.
                    DisplayOutput("Test image contest1.jpg not found.");
                    _logger.LogInfo(e.StackTrace);
                }
                catch (Exception error)
                {
                    DisplayOutput("Unable to download 500KB image contest1.jpg from server http://remoteservices.example.");
                    _logger.LogInfo(error.StackTrace);
                }

                remoteServerFile = new Uri("http://remoteservices.example/ConnectTest/contest2.jpg");
                // Cleared so the 1MB average covers only its own downloads. sp needs no reset here
                // because every loop iteration already resets it.
                totalConnectTime = 0;
                try
                {
                    for (int i = 0; i < pingCount; i++)
                    {
                        sp.Start();
                        webClient.DownloadData(remoteServerFile);
                        sp.Stop();

                        if (pingCount == 1) {
                            DisplayOutput("Time required to download the 1MB file once: " + sp.ElapsedMilliseconds + "ms.");
                        } else {
                            DisplayOutput("Time required to download the 1MB file: " + sp.ElapsedMilliseconds + "ms.");
                        }
                        totalConnectTime += sp.ElapsedMilliseconds;
                        sp.Reset();
                    }

                    avgTime = totalConnectTime / pingCount;
                    if (avgTime >= 0 && avgTime < 10000) {
                        outputStr = "GOOD";
                    } else if (avgTime >= 10000 && avgTime < 30000) {
                        outputStr = "POOR";
                    } else {
                        outputStr = "BAD";
                    }
                    DisplayOutput("Average download speed for the 1MB test image is " + avgTime + "ms: " + outputStr);
                }
                catch (WebException e)
                {
                    DisplayOutput("Test image contest2.jpg not found.");
                    _logger.LogInfo(e.StackTrace);
                }
                catch (Exception error)
                {
                    DisplayOutput("Unable to download 1MB image contest2.jpg from http://remoteservices.example.");
                    _logger.LogInfo(error.StackTrace);
                }
                // Reached after both tests, since each test's catches absorb its own failures.
                webClient.Dispose();
            } catch (Exception e) {
                // Only errors outside the two test blocks, such as creating the WebClient or the
                // Uri, reach here, and they are logged without any console output.
                _logger.LogInfo(e.StackTrace);
            }
        }
    }
}
