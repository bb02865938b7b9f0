/*
 * Runs one HttpListener on a background thread that answers every request under the fixed prefix
 * with the status code taken from its query string. Start always stops any earlier listener first,
 * and Stop closes the listener, which ends the serving loop.
 */
using System;
using System.Net;
using System.Threading;

namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// A small local HTTP service for the exception tests of SOLRINEXExceptionHelper: it answers
    /// http://localhost:7000/WebExceptionStatusCodeService/generatewebexception?statuscode=N with the HTTP status N,
    /// so that a web client's call ends in a WebException that carries that status code.
    /// </summary>
    internal static class WebExceptionStatusCodeService
    {
        private const string Prefix = "http://localhost:7000/WebExceptionStatusCodeService/";
        private static HttpListener s_listener;
        private static Thread s_thread;

        internal static void Start()
        {
            // Stopping first means a second Start replaces the earlier listener rather than adding
            // another one on the same prefix.
            Stop();
            s_listener = new HttpListener();
            s_listener.Prefixes.Add(Prefix);
            s_listener.Start();
            // The thread gets its own reference, so a later Stop or Start that resets s_listener
            // does not change which listener this loop watches.
            HttpListener listener = s_listener;
            s_thread = new Thread(() => Serve(listener));
            s_thread.IsBackground = true;
            s_thread.Start();
        }

        internal static void Stop()
        {
            if (s_listener != null)
            {
                s_listener.Close();
                s_listener = null;
            }
            s_thread = null;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives; closing the listener makes it
                    // throw, which ends the thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int statusCode;
                // A missing or non-numeric statuscode gives 400; for example ?statuscode=503 is
                // answered with 503.
                if (!Int32.TryParse(context.Request.QueryString["statuscode"], out statusCode))
                {
                    statusCode = (int)HttpStatusCode.BadRequest;
                }
                context.Response.StatusCode = statusCode;
                // Closing the response sends the status with an empty body.
                context.Response.Close();
            }
        }
    }
}
