/*
 * Two console entry points exercise networking equipment. CradleTest builds an HttpClient that
 * answers the router's Digest challenge, fetches the product_info status as JSON and prints the
 * body. DrayTest sets up a WirelessRouter object and then waits for input.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace Velneto.RetailPlatform.NetworkingEquipment
{
    internal class CradleTest
    {
        public static void Main(string[] args)
        {
            // the router's address: the first argument, else the CradlepointAddress setting (CradleUsb.exe.config)
            string router = args.Length > 0 ? args[0] : System.Configuration.ConfigurationManager.AppSettings["CradlepointAddress"];
            // Credentials are registered for the /api/ prefix, so only requests under that path
            // can use them.
            var myPassHolder = new CredentialCache
            {
                { new Uri("http://" + router + "/api/"), "Digest", new NetworkCredential("admin", "<password>") }
            };
            var httpClientHandler = new System.Net.Http.HttpClientHandler { Credentials = myPassHolder };
            var  httpClient = new System.Net.Http.HttpClient(httpClientHandler)
            {
                BaseAddress = new Uri("http://" + router + "/"),
                DefaultRequestHeaders = { Accept = { new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue ("application/json") } }
            };
            // Blocks on the async call; a non-success status prints nothing.
            var httpResponse =httpClient.GetAsync("/api/status/product_info").Result;
            if (httpResponse.IsSuccessStatusCode)
            {
                var resultObject = httpResponse.Content.ReadAsStringAsync().Result;
                Console.WriteLine("productInfo={0}", resultObject);
            }
        }
    }

    internal class DrayTest
    {
        public static void Main(string[] args)
        {
            var q = new WirelessRouter();
            q.InitObject("WIRELESSROUTER", @"DeviceManager\WIRELESSROUTER");
            q.InitDevice();

            // Keeps the process alive after setup until Enter is pressed.
            Console.ReadLine();
        }
    }
}
