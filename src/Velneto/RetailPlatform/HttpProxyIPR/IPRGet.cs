/*
 * Answers the connector's connectivity GET requests synchronously on the listener thread, using
 * the shared CommandQueue to report or reset the mobile connection state. The request URL selects
 * one of three checks. Each check writes only a status line with no body, and the output stream
 * and response are then closed so the client receives the reply.
 */
using Velneto.RetailPlatform.Logging;
using System;
using System.Net;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
  public class IPRGet : PutGetBase
  {
    /// <summary>
    /// Stores the request context, server, command URL and queue. Process reads the URL from the
    /// context, not from the stored command.
    /// </summary>
    public IPRGet( HttpListenerContext context,
                   HttpServer httpServer,
                   string command,
                   CommandQueue cq )
    {
      _context = context;
      _httpServer = httpServer;
      _command = command;
      _cq = cq;
    }

    public void Process()
    {
      try
      {
        string path = _context.Request.RawUrl.Substring(1);

        // ConnectivityCheck answers 200 while the queue reports a connected mobile and 408
        // otherwise, so a client can poll until the link comes up.
        if (_context.Request.RawUrl.CompareTo("/Connector/ConnectivityCheck") == 0)
        {
          if (_cq.IsMobileConnected())
          {
            _context.Response.ContentType = "application/unknown";
            _context.Response.ProtocolVersion = HttpVersion.Version11;
            _context.Response.StatusCode = 200;
            _context.Response.StatusDescription = "OK";
          }
          else
          {
            _context.Response.ContentType = "application/unknown";
            _context.Response.ProtocolVersion = HttpVersion.Version11;
            _context.Response.StatusCode = 408;
            _context.Response.StatusDescription = "Request Timeout";
            _httpServer.Log(EventSeverity.Warning, "ConnectivityCheck returning Failed status: " + _context.Response.StatusDescription, ClientLogging.IPRPost, true);
          }
        }
        else if (_context.Request.RawUrl.CompareTo("/Connector/ConnectivityReset") == 0)
        {
          // No status is set here, so after the queue's connection check state is reset the
          // response goes out with the HttpListenerResponse default of 200 OK.
          _cq.ResetConnectionChecK();
          _httpServer.Log(EventSeverity.Informational, "IPRGet.Process() - /Connector/ConnectivityReset was processed, CommandQueue.ResetConnectionChecK() was called", ClientLogging.IPRGet, true);
        }
        else if (_context.Request.RawUrl.Equals("/Connector/ConnectivityHalted"))
        {
          // ConnectivityHalted inverts the test: 200 means the mobile is no longer listening, and
          // 408 means it still is.
          if (!_cq.IsMobileListening)
          {
            _context.Response.ContentType = "application/unknown";
            _context.Response.ProtocolVersion = HttpVersion.Version11;
            _context.Response.StatusCode = 200;
            _context.Response.StatusDescription = "OK";
          }
          else
          {
            _context.Response.ContentType = "application/unknown";
            _context.Response.ProtocolVersion = HttpVersion.Version11;
            _context.Response.StatusCode = 408;
            _context.Response.StatusDescription = "Request Timeout";
            _httpServer.Log(EventSeverity.Warning, "ConnectivityHalted Failed: " + _context.Response.StatusDescription, ClientLogging.IPRPost, true);
          }
        }

        // Reached for all three URLs and for any other URL; any other URL gets an empty default
        // response.
        _context.Response.OutputStream.Flush();
        _context.Response.OutputStream.Close();
        _context.Response.Close();
      }
      catch (Exception ex)
      {
        // A failure is only logged, so a response whose exception came before the close calls
        // stays open.
        _httpServer.Log(EventSeverity.Error, "IPRGet.Process() - threw an exception: " + ex.Message, ClientLogging.IPRGet, true);
      }
    }
  }
}
