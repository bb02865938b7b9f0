/*
 * Runs a localhost-only HTTP listener on its own thread and routes connector requests by method
 * and URL. Connectivity and no-op GETs are answered inline on the listener thread. Session and
 * data requests are handed to an IPRPost started on a new thread, so the loop can accept the next
 * request while that post waits on the command queue. The command queue is taken from the server
 * once at construction and shared with every IPRGet and IPRPost created here. StartListening runs
 * the loop; ShutDownListener ends it by setting _bDone and stopping the listener.
 */
using Velneto.RetailPlatform.Logging;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ModuleMgmt;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
  public class IPRListenerLauncher : LauncherBase
  {
    /// <summary>
    /// Millisecond timeout handed to each IPRPost for metadata and order-file waits. The default of
    /// 240000 ms is 4 minutes, and it holds until Listen replaces it from the server settings.
    /// </summary>
    private int  _MetaDataWaitTimeConfig = 240000;
    /// <summary>
    /// Set once by ShutDownListener. The accept loop checks it after every request or listener
    /// failure and exits when it is true.
    /// </summary>
    bool _bDone;
    public IPRListenerLauncher(HttpServer httpServer)
    {
      _httpServer = httpServer;
      _cq = _httpServer.GetCommandQueue();
    }

    /// <summary>
    /// Returns true only on the first call; later calls do nothing. Stopping the listener makes the
    /// blocking GetContext in Listen throw. The loop catches that exception, sees _bDone set and
    /// leaves.
    /// </summary>
    public bool ShutDownListener()
    {
      bool returnStatus = false;
      if (!_bDone)
      {
        _bDone = true;
        _listener.Stop();
        _listener.Close();
        _listener.Abort();
        returnStatus = true;
      }

      return returnStatus;
    }


    /// <summary>
    /// Returns as soon as the thread starts, so a failure to bind or start the listener shows up
    /// only as a log entry from Listen.
    /// </summary>
    public bool StartListening()
    {
      _listenerThread = new Thread(Listen);
      _listenerThread.Name = "IPR Listener";
      _listenerThread.Start();
      return true;
    }

    private void Listen()
    {
      try
      {
        // The using block disposes the listener when the loop ends, after ShutDownListener has
        // already closed it.
        using (_listener = new HttpListener())
        {
          HttpServerSettings httpss = _httpServer.httpss;
          // Read at the start of each listening run, so every IPRPost created by this loop gets
          // the configured timeout.
          _MetaDataWaitTimeConfig = httpss.GetIPRMetaDataWaitEventTimeout();

          string prefix = "http://localhost:" + httpss.GetPort() + "/";

          _listener.Prefixes.Add(prefix);
          _listener.Start();

          // Expected Host header value, compared against the whole header, so a Host header
          // without the port does not match.
          string urlChk = "localhost:" + httpss.GetPort();
          while (!_bDone)
          {
            try
            {
              // Blocks until a request arrives; one request is dispatched per iteration.
              HttpListenerContext context = _listener.GetContext();

              string compare = context.Request.UserHostName;
              // Both the full Host header and the parsed URL host must match. A request that fails
              // either check is skipped with no response written.
              if (compare.CompareTo(urlChk) == 0 &&
                  context.Request.Url.Host.CompareTo("localhost") == 0)
              {
                string r = context.Request.RawUrl;
                _httpServer.Log(EventSeverity.Informational, "IPRListenerLauncher.Listen() - rawURL is: " + r, ClientLogging.MobileGetVerbose, false);

                // Method names are matched exactly, so only upper-case POST and GET are routed and
                // any other method is ignored.
                if (context.Request.HttpMethod.CompareTo("POST") == 0)
                {
                  HttpServer.logIt("IPR POST " + r);
                  HttpServer.Indent -= 3;

                  // Process request here
                  try
                  {

                    // Authorization Request POST /Connector/OpenSession ... special case
                    if( context.Request.RawUrl.CompareTo("/Connector/OpenSession") == 0 )
                    {
                      // OpenSession first launches the mobile listener and only then queues its
                      // command; see ProcessAuthenticationPostThread.
                      if (!ProcessAuthenticationPostThread(context, context.Request.RawUrl))
                      {
                        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - ProcessAuthenticationPostThread failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                      }
                    }
                    else if (context.Request.RawUrl.CompareTo("/Connector/GetAlbumsMetaData") == 0 ||
                      context.Request.RawUrl.CompareTo("/Connector/GetPhotosMetaData") == 0 ||
                      context.Request.RawUrl.CompareTo("/Connector/GetOrderFile") == 0 ||
                     context.Request.RawUrl.CompareTo("/Connector/Results") == 0 ||
                     context.Request.RawUrl.IndexOf("/Connector/GetPhoneURL") == 0 ||
                     context.Request.RawUrl.CompareTo("/Connector/CloseSession") == 0)
                    {
                      // GetPhoneURL is matched as a prefix through IndexOf == 0, so a query string
                      // or further path after it still routes here. The other URLs must match
                      // exactly.
                      if (!ProcessCommandThread(context, context.Request.RawUrl))
                      {
                        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - ProcessGetCommandThread failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                      }
                    }
                    else
                    {
                      // Unknown POST URLs are only logged.
                      _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - POST not processed, RawURL was: " + r, ClientLogging.IPRPost, true);
                    }
                  }
                  catch (Exception ex)
                  {
                    _httpServer.Log(EventSeverity.Error,  "IPRListenerLauncher.Listen() - Inside if( context.Request.HttpMethod.CompareTo(\"POST\") ) - Exception was thrown: " + ex.Message, ClientLogging.IPRPost, true);
                  }
                } // End of if( context.Request.HttpMethod.CompareTo("POST") )
                else if (context.Request.HttpMethod.CompareTo("GET") == 0)
                {
                  HttpServer.logIt("IPR GET " + r);
                  HttpServer.Indent -= 3;

                  string rawUrl = context.Request.RawUrl;
                  // Process request here
                  try
                  {

                    // CloseSession and GetStatus are accepted as GETs and queued the same way as
                    // POSTs, with their body built by IPRPost.CreateCommand.
                    if( rawUrl.CompareTo("/Connector/CloseSession") == 0 || rawUrl.CompareTo("/Connector/GetStatus") == 0 )
                    {
                      // Process the commands from a GET and put them in the command queue
                      try
                      {
                        if (!ProcessCommandThread(context, context.Request.RawUrl))
                        {
                          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - ProcessGetCommandThread failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                        }
                      }
                      catch (Exception ex)
                      {
                        _httpServer.Log(EventSeverity.Error,  "IPRListenerLauncher.Listen() - ProcessGetCommandThread - Exception was thrown: " + ex.Message, ClientLogging.IPRPost, true);
                      }

                      // For CloseSession the command thread is started first. This thread then
                      // writes the OK text and closes the mobile server on the same context.
                      if( rawUrl.CompareTo("/Connector/CloseSession") == 0 )
                      {
                        if (!CloseMobileSession(context))
                        {
                          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - CloseMobileSession failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                        }
                      }
                    }
                    else if (context.Request.RawUrl.CompareTo("/Connector") == 0)
                    {
                      // A bare /Connector GET acts as a reachability probe and is answered
                      // immediately with OK.
                      if (!ProcessNoOp(context, context.Request.RawUrl))
                      {
                        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - ProcessNoOp failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                      }
                     }
                    else if ( rawUrl.CompareTo("/Connector/ConnectivityCheck") == 0 ||
                      rawUrl.CompareTo("/Connector/ConnectivityHalted") == 0 ||
                              rawUrl.CompareTo("/Connector/ConnectivityReset") == 0)
                    {
                      // Connectivity URLs are answered synchronously by IPRGet, so queued commands
                      // do not delay them.
                      if (!ProcessConnectivity(context, context.Request.RawUrl))
                      {
                        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - ProcessConnectivity failed, RawURL was: " + r, ClientLogging.IPRPost, true);
                      }
                    }
                    else
                    {
                      _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - GET not processed, RawURL was: " + r, ClientLogging.IPRPost, true);
                    }
                  }
                  catch (Exception ex)
                  {
                    _httpServer.Log(EventSeverity.Error,  "IPRListenerLauncher.Listen() - Inside if( context.Request.HttpMethod.CompareTo(\"GET\") ) - RawURL is: " + rawUrl.ToString() + ", Exception was thrown: " + ex.Message, ClientLogging.IPRPost, true);
                  }

                } // End of if( HttpMethod.GET )

              } // End of if ( context.Request.UserHostName.CompareTo(urlChk) == 0 )

            }
            catch (Exception ex)
            {
              // Catches GetContext failures, including the one raised when ShutDownListener stops
              // the listener, so the loop can re-check _bDone.
              _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - Exception was thrown: " + ex.Message, ClientLogging.IPRPost, true);
            }
          } // End of while( !_bDone)
        } // End of using( _listener = new HttpListener() )
      }
      catch (Exception ex)
      {
        // Reached if creating or starting the listener fails, for example when the port is already
        // in use; the listener thread then ends.
        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.Listen() - using (_listener = new HttpListener()) must have thrown and exception: " + ex.Message, ClientLogging.IPRPost, true);
      }
      return;
    }

    /// <summary>
    /// Returns true once IPRGet.Process has run. Because Process catches its own exceptions, false
    /// means only a null context or a failure while constructing IPRGet.
    /// </summary>
    private bool ProcessConnectivity(HttpListenerContext context, string  command)
    {
      bool returnStatus = false;

      if (context != null)
      {
        try
        {
          IPRGet iprGet = new IPRGet(context, _httpServer, command, _cq);

          if (iprGet != null)
          {
            iprGet.Process();
            returnStatus = true;
          }

        }
        catch (Exception ex)
        {
          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.ProcessConnectivity() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true);
        }
      }

      return returnStatus;

    }

    /// <summary>
    /// Sets a content type, lets ResponseOK fill in the reply, then closes the output stream.
    /// Returns true for any non-null context, even when an exception was logged.
    /// </summary>
    private bool ProcessNoOp(HttpListenerContext context, string command)
    {
      bool returnStatus = false;

      if (context != null)
      {
        try
        {
          string path = context.Request.RawUrl.Substring(1);
          System.Collections.Specialized.NameValueCollection Headers = context.Request.Headers;


          context.Response.ContentType = "plain/text";
          _httpServer.ResponseOK(ref context);

          context.Response.OutputStream.Close();
        }
        catch (Exception ex)
        {
          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.ProcessNoOp() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true);
        }
        returnStatus = true;
      }

      return returnStatus;
    }


    /// <summary>
    /// The string returned by ResponseOK is also written as the body, followed by two CRLF
    /// sequences, before the stream is closed. The result is whatever CloseMobileServer reports.
    /// </summary>
    private bool CloseMobileSession(HttpListenerContext context)
    {
      bool returnStatus = false;

      if (_httpServer != null)
      {


        try
        {
          string requestBuilder = _httpServer.ResponseOK(ref context);
          byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestBuilder);
          byte[] returnBytes = System.Text.Encoding.UTF8.GetBytes("\r\n\r\n");
          context.Response.OutputStream.Write(requestBytes, 0, requestBytes.Length);
          context.Response.OutputStream.Write(returnBytes, 0, returnBytes.Length);
          context.Response.OutputStream.Close();

          returnStatus = _httpServer.CloseMobileServer(context);
        }
        catch (Exception ex)
        {
          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.CloseMobileSession() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true);
        }
      }

      return returnStatus;
    }




    /// <summary>
    /// The return value reflects only whether LaunchMobileListener succeeded; the result of
    /// starting the command thread is not checked. If the launch fails, ResponseError answers the
    /// client directly and no command is queued.
    /// </summary>
    private bool ProcessAuthenticationPostThread(HttpListenerContext context, string command )
    {
      bool returnStatus = false;

      if (_httpServer != null)
      {
        try
        {
          returnStatus = _httpServer.LaunchMobileListener(context);

          if (returnStatus)
          {
            ProcessCommandThread(context, command);
          }
          else
          {
            _httpServer.ResponseError(ref context, null);
          }
        }
        catch (Exception ex)
        {
          _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.ProcessAuthenticationPostThread() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true);
        }
      }

      return returnStatus;
    }

    /// <summary>
    /// Returns true as soon as the thread starts. The IPRPost then builds and queues the command,
    /// waits for its completion event and writes the response on that thread, so its outcome is not
    /// seen here.
    /// </summary>
    private bool ProcessCommandThread(HttpListenerContext context, string command )
    {
      bool returnStatus = false;
      try
      {
        IPRPost iprPost = new IPRPost(context, _httpServer, command, _MetaDataWaitTimeConfig, _cq);

        Thread thread = new Thread(iprPost.Process);
        thread.Name = "IPR Post Thread";
        thread.Start();
        returnStatus = true;
      }
      catch (Exception ex)
      {
        _httpServer.Log(EventSeverity.Error, "IPRListenerLauncher.ProcessGetCommandThread() - Exception was thrown: " + ex.Message, ClientLogging.IPRPost, true);
      }

      return returnStatus;
    }

    }
}
