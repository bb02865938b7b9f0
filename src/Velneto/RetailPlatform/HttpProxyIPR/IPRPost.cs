/*
 * Turns one connector request into a command on the shared CommandQueue, blocks until that command
 * is signalled, then writes the command's result back as the HTTP response. CreateCommand takes a
 * new command from the queue and fills its body, either with fixed JSON for session and status
 * URLs or with the request stream. It then attaches a fresh AutoResetEvent and adds the command to
 * the queue. Process sets the priority, waits on the event, and under the server's IPR body lock
 * copies content type, headers and result data into the response. Metadata and order-file commands
 * wait at most the configured timeout; all others wait without limit.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
  public class IPRPost : PutGetBase
  {
    /// <summary>
    /// Timeout in milliseconds for metadata and order-file waits. The constructor always overwrites
    /// the 240000 default with the launcher's value.
    /// </summary>
    int _MetaDataWaitTimeConfig = 240000;

    public IPRPost( HttpListenerContext context,
                    HttpServer httpServer,
                    string command,
                    int MetaDataWaitTimeConfig,
                    CommandQueue cq )
    {
      _context = context;
      _httpServer = httpServer;
      _command = command;
      _MetaDataWaitTimeConfig = MetaDataWaitTimeConfig;
      _cq = cq;
    }

    

    /// <summary>
    /// Looks up the extension for a MIME type in the IPRCaptureDevice\mimetypes config section,
    /// defaulting to jpg, and adds a leading dot; for example, an unmapped type gives .jpg.
    /// </summary>
    private string GetFileExtension( string mimetype )
    {
      string extension = "";

      extension = Cfg.GetString("IPRCaptureDevice\\mimetypes", mimetype, "jpg");

      return "." + extension;
    }

    public void Process()
    {
      try
      {
        string path = _context.Request.RawUrl.Substring(1);
        System.Collections.Specialized.NameValueCollection Headers = _context.Request.Headers;
			// CreateCommand has already added the command to the queue when it returns. The
			// priority and the REQUESTED_FILE header are set afterwards on the same object.
			Command cmd = CreateCommand();
        SetCommandPriority( cmd, _command );
        if (0 < _context.Request.Headers.Count)
        {
          // Forwards the optional REQUESTED_FILE request header through the command's HeaderList.
          string requestedFile = _context.Request.Headers["REQUESTED_FILE"];
          if (!String.IsNullOrEmpty(requestedFile))
          {
            cmd.HeaderList.Add("REQUESTED_FILE", requestedFile);
            HttpServer.logIt(true, "RequestedFile: " + requestedFile);
            HttpServer.Indent -= 3;
          }
        }

        // With an empty body no wait is done; the request is logged and the response is closed
        // with its default status.
        if ( 0 < cmd.BodyLength )
        {
                // Reuses the event CreateCommand attached; a new one is created only if it is
                // missing.
                cmd.IPRWaitEvent = cmd.IPRWaitEvent ?? new AutoResetEvent(false);

          _httpServer.Log( EventSeverity.Informational, "IPRPost.Process() - " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose, false );
				bool isSuccess = true;
				bool isSuccess2 = true;
				// CommandName holds the request URL. For example, /Connector/GetPhotosMetaData
				// waits at most _MetaDataWaitTimeConfig, where 240000 ms gives 4 minutes, and a
				// timeout sets isSuccess2 to false. Every other command, such as OpenSession or
				// Results, blocks until it is signalled.
				if (cmd.CommandName.Contains("GetPhotosMetaData") || cmd.CommandName.Contains("GetAlbumsMetaData") || cmd.CommandName.Contains("GetOrderFile"))
				{
                    isSuccess2 = cmd.IPRWaitEvent.WaitOne(_MetaDataWaitTimeConfig);
				}
				else
				{
					isSuccess = cmd.IPRWaitEvent.WaitOne();
				}

				// Building the response and reading the command data happen under the server's
				// shared IPR body lock, so they never overlap with other code holding that lock.
				lock (_httpServer.GetIprBodyLock)
				{
                // A content type on the command marks returned data, so it is copied along with an
                // optional ModifiedFileName header. Without a content type the reply is
                // application/unknown and may carry a NO-DATA header.
                if (null != cmd.ContentType && 0 < cmd.ContentType.Length)
                {
                    _context.Response.ContentType = cmd.ContentType;
                    if (cmd.HeaderList.Count > 0 && cmd.HeaderList.ContainsKey("ModifiedFileName"))
                    {
                        _context.Response.Headers["ModifiedFileName"] = cmd.HeaderList["ModifiedFileName"];
                        _httpServer.Log(EventSeverity.Informational, "IPRPost.Process() - ModifiedFileName: " + cmd.HeaderList["ModifiedFileName"], ClientLogging.MobileGetVerbose, true);
                    }
                }
                else
                {
                    _context.Response.ContentType = "application/unknown";
                    if (cmd.HeaderList.Count > 0 && cmd.HeaderList.ContainsKey("NO-DATA"))
                    {
                        _context.Response.Headers["NO-DATA"] = cmd.HeaderList["NO-DATA"];
                    }
                }

                // 200 OK is the starting status for every finished wait, including timeouts,
                // before the helper calls below.
                _context.Response.ProtocolVersion = HttpVersion.Version11;
                _context.Response.StatusCode = 200;
                _context.Response.StatusDescription = "OK";

                string returnStatus = "";
                // When both waits succeeded but CmdServerError has entries, neither helper is
                // called. The client then gets the 200 status and whatever command data is copied
                // below.
                if (isSuccess && isSuccess2 && cmd.CmdServerError().Count()==0)
                {
                    returnStatus = _httpServer.ResponseOK(ref _context);
                }
				else if (!isSuccess || !isSuccess2)
                {
                    // A timed-out wait is reported as an error, and the log names which wait
                    // failed along with the command details. The command is also dumped, and any
                    // data already on it is still copied below.
                    returnStatus = _httpServer.ResponseError(ref _context, cmd); 
					string isErrorDescription = "";
					if (!isSuccess)
					{
						isErrorDescription = "IPRPost.Process - cmd.IPRWaitEvent.WaitOne(_WaitTimeConfig) failed, IPR get image/thumbnail wait event took to long to return\r\n";
					}
					else if (!isSuccess2)
					{
						isErrorDescription = "IPRPost.Process - cmd.IPRWaitEvent.WaitOne(_MetaDataWaitTimeConfig) failed, IPR get metadata wait event took to long to return\r\n";
					}
					_httpServer.Log(EventSeverity.Error, isErrorDescription + returnStatus + ", " + cmd.GetCommandLog(), ClientLogging.IPRPost, true);
					_httpServer.DumpCommand(cmd, isErrorDescription);
                }

                // Writes the command's result bytes as the response body, setting Content-Length
                // first.
                CopyCommandDataBufferToStreamBuffer( cmd );

					// Only a command whose wait completed is marked fulfilled.
					if (isSuccess && isSuccess2)
					{
						cmd.CommandFullfilled = true;
					}
				}
          
          // The response is flushed and closed after the lock is released.
          _context.Response.OutputStream.Flush();
          _context.Response.OutputStream.Close();
          _context.Response.Close();
          
        } // if ( 0 < cmd.BodyLength )
        else
        {
          _httpServer.Log( EventSeverity.Error, "IPRPost.Process() - (0 < cmd.BodyLength) failed Does the incoming request have a body?, " +cmd.GetCommandLog(), ClientLogging.IPRPost, true );

          _context.Response.OutputStream.Flush();
          _context.Response.OutputStream.Close();
          _context.Response.Close();
        }


      }
		catch (Exception ex)
		{
			// Exceptions are only logged, so a response is left open if its exception came before
			// the close calls.
			_httpServer.Log( EventSeverity.Error, "IPRPost.Process() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true );
		}

    }
    //cmd.Priority       1 - highest,  2 - normal,  3 - lowest
    private void SetCommandPriority( Command cmd, string Urlcommand )
    {
      // Priority comes from text in the UTF-8 decoded body, checked in order: thumbnail and
      // order-file requests get 3, full-resolution images get 2, and Terminate or anything else
      // gets 1. For example, the OpenSession GetVersion body gets 1, and a body naming both
      // GetOrderFile and Terminate gets 3. If the decode throws, for example on a null body, the
      // default of 2 stays.
      cmd.Priority = 2;

      try
      {
        string body = Encoding.UTF8.GetString(cmd.Body, 0, cmd.Body.Length);

        if(body.Contains("GetThumbnailImage") || body.Contains("GetOrderFile") )
        {
          cmd.Priority = 3;
        }
        else if(body.Contains("GetFullResolutionImage"))
        {
          cmd.Priority = 2;
        }
        else if(body.Contains("Terminate"))
        {
          cmd.Priority = 1;
        }
        else
        {
          cmd.Priority = 1;

        }
      }
      catch(Exception ex)
      {
        _httpServer.Log( EventSeverity.Error, "IPRPost.SetCommandPriority() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true );
      }
    }

    // This creates the command for all post URL query commands
    private Command CreateCommand()
    {
      // Returns the command even when a later step fails, so the caller may get one without a body
      // or not yet queued. It is null only if GetNewCommand throws.
      Command cmd = null;

      try
      {
        cmd = _cq.GetNewCommand();
        cmd.CommandName = _command;

        byte[] commandBytes = null;
        string commandBody = "";

        // Session and status URLs ignore any request body and send fixed JSON built here instead.
        if (_command.CompareTo("/Connector/OpenSession") == 0)
        {
          string versionString = _httpServer.httpss.GetIPRVersion();
          string retailerID = Cfg.GetString("DeviceClientInfo", "RetailerId", "Zalmelio");
          // Bridging carries the bool text True or False from IsWifiBridgingInstalled. RetailerId
          // falls back to the config default when the DeviceClientInfo section has none.
          commandBody = "{ \"CommandType\":\"GetVersion\" , \"KioskVersion\":\"" + versionString + "\" , \"RetailerId\":\"" + retailerID + "\" , \"Bridging\" : \"" + IsWifiBridgingInstalled.ToString() + "\" } ";

          commandBytes = Encoding.UTF8.GetBytes(commandBody);
          // Body is allocated at exactly the encoded length before WriteBody fills it, the same
          // pattern used for each fixed body here.
          cmd.Body = new byte[commandBytes.Length];
          cmd.WriteBody(commandBytes, 0, commandBytes.Length);

          _httpServer.Log(EventSeverity.Informational, "IPRPost.CreateCommand() - /Connector/OpenSession processed", ClientLogging.IPRPost, true);
        }
        else if   (_command.CompareTo("/Connector/CloseSession") == 0)
        {
          commandBody = "{ \"CommandType\":\"Terminate\" } ";
          commandBytes = Encoding.UTF8.GetBytes(commandBody);
          cmd.Body = new byte[commandBytes.Length];
          cmd.WriteBody(commandBytes, 0, commandBytes.Length);

          _httpServer.Log(EventSeverity.Informational, "IPRPost.CreateCommand() - /Connector/CloseSession processed", ClientLogging.IPRPost, true);
        }
        else if (_command.CompareTo("/Connector/GetStatus") == 0)
        {
          commandBody = "{ \"CommandType\":\"GetStatus\" } ";
          commandBytes = Encoding.UTF8.GetBytes(commandBody);
          cmd.Body = new byte[commandBytes.Length];
          cmd.WriteBody(commandBytes, 0, commandBytes.Length);
        
          _httpServer.Log(EventSeverity.Informational, "IPRPost.CreateCommand() - /Connector/GetStatus processed", ClientLogging.IPRPost, true);
        }
        else if (_command.CompareTo("/Connector/Results") == 0)
        {
          // The Results body is read as text and re-encoded as UTF-8 before being stored.
          using (TextReader reader = new StreamReader(_context.Request.InputStream))
          {
            commandBody = reader.ReadToEnd();
          }

          commandBytes = Encoding.UTF8.GetBytes(commandBody);

          cmd.Body = new byte[commandBytes.Length];
          cmd.WriteBody(commandBytes, 0, commandBytes.Length);

          _httpServer.Log(EventSeverity.Informational, "IPRPost.CreateCommand() - /Connector/Results processed", ClientLogging.IPRPost, true);
        }
        else
        {
          if ( _command.CompareTo("/Connector/GetPhotosMetaData") == 0 )
          {
                // Only GetPhotosMetaData sets isMetaData. GetAlbumsMetaData, GetOrderFile and
                // GetPhoneURL bodies are copied the same way without it.
                cmd.isMetaData = true;
          }

          // Other URLs pass the raw request bytes through. A failed copy is logged, and the
          // command is still queued.
          if (!CopyStreamBufferToCommandBody( cmd ))
          {
            _httpServer.Log(EventSeverity.Error,  "IPRPost.CreateCommand() - failed ", ClientLogging.IPRPost, true);
          }
        }

        // The event is attached before AddCommand, so it already exists when the command reaches
        // the queue.
        cmd.IPRWaitEvent = new AutoResetEvent(false);
        // Added under its CommandGUID.
        _cq.AddCommand( cmd, cmd.CommandGUID );

      }
      catch ( Exception ex )
      {
        _httpServer.Log( EventSeverity.Error, "IPRPost.CreateCommand() - threw an exception: " + ex.Message, ClientLogging.IPRPost, true );
      }

      return cmd;
    }

    private bool CopyCommandDataBufferToStreamBuffer( Command cmd )
    {
      bool returnStatus = false;
      string guid = cmd.CommandGUID;

      try
      {
        // Nothing is written when the command holds no result data, which leaves Content-Length
        // unset.
        if ( 0 < cmd.WriteLength )
        {
          _context.Response.ContentLength64 = (long) cmd.WriteLength;
          // The read buffer equals the full result size, so most results arrive in one ReadData
          // call; for example, a WriteLength of 5000 reads into a 5000-byte buffer. The loop runs
          // until ReadData returns 0.
          int bufferLength = 2048;
          if (0 < cmd.WriteLength)
          {
            bufferLength = (int)cmd.WriteLength;
          }
          byte[] buffer = new byte[bufferLength];
          int resultLength = 0;
          int returnCount = 0;

          while ( (returnCount = cmd.ReadData( buffer, 0, bufferLength )) > 0 )
          {
            resultLength += returnCount;
            _context.Response.OutputStream.Write( buffer, 0, returnCount );
          }
          _httpServer.Log(EventSeverity.Informational, "IPRPost.CopyCommandDataBufferToStreamBuffer() - , " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose, false);
        }
      }
      catch(Exception ex)
      {
        _httpServer.Log(EventSeverity.Error,  "IPRPost.CopyCommandDataBufferToStreamBuffer() - threw an exception: " + ex.Message + ", GUID is: " + guid, ClientLogging.IPRPost, true);
      }

      // Process does not use this return value.
      return returnStatus;
    }

    private bool CopyStreamBufferToCommandBody( Command cmd )
    {
      var retVal = false;
      var guid = cmd.CommandGUID;
      var streamBufferLength = 0;
      var commandBodySize = 0;

      try
      {
        var inputStream = _context.Request.InputStream;

        // ContentLength64 is -1 for a body of unknown length, as with chunked transfer, so zero or
        // negative values fall back to 1024-byte reads.
        streamBufferLength = (int) _context.Request.ContentLength64;

        if (streamBufferLength <= 0)
        {
          streamBufferLength = 1024;
        }

        _httpServer.Log(EventSeverity.Informational, "IPRPost.CopyStreamBufferToCommandBody() - inputStream is: " + inputStream, ClientLogging.MobileGetVerbose, false);

        if (streamBufferLength > 0 && inputStream != null)
        {
          var chunkBuffer = new byte[streamBufferLength];
          List<byte[]> lstData = new List<byte[]>();
          List<int> returnCounts = new List<int>();
          int returnCount;

          _httpServer.Log(EventSeverity.Informational, "IPRPost.CopyStreamBufferToCommandBody() - valid, about to read and process.", ClientLogging.MobileGetVerbose, false);

          // Each read is copied into an exact-sized chunk because chunkBuffer is reused. For
          // example, a 2500-byte chunked body read 1024 bytes at a time could arrive as chunks of
          // 1024, 1024 and 452.
          while ((returnCount = inputStream.Read(chunkBuffer, 0, streamBufferLength)) > 0)
          {
            byte[] chunk = new byte[returnCount];
            Buffer.BlockCopy(chunkBuffer, 0, chunk, 0, returnCount);
            lstData.Add(chunk);
            returnCounts.Add(returnCount);
          }

          // Totals the chunk sizes so Body can be allocated once at the exact length, before the
          // chunks are written in their original order.
          for (int i = 0; i < returnCounts.Count; i++)
          {
            commandBodySize = commandBodySize + returnCounts[i];
          }

          if (commandBodySize > 0)
          {
            cmd.Body = new byte[commandBodySize];

            for (int i = 0; i < lstData.Count; i++)
            {
              cmd.WriteBody(lstData[i], 0, returnCounts[i]);
              retVal = true;
            }

            // Logs the whole body decoded as UTF-8, together with the REQUESTED_FILE header when
            // present.
            string requestLog = Encoding.UTF8.GetString(cmd.Body, 0, (int)cmd.BodyLength);
            var checkFileRequested = String.Empty;
            if (0 < _context.Request.Headers.Count)
            {
              string requestedFile = _context.Request.Headers["REQUESTED_FILE"];
              if (!String.IsNullOrEmpty(requestedFile))
              {
                checkFileRequested = ", requested file: " + requestedFile;
              }
            }
            _httpServer.Log(EventSeverity.Informational, "IPRPost.CopyStreamBufferToCommandBody() - Body is: " + requestLog + ", GUID is: " + guid + checkFileRequested, ClientLogging.IPRPost, false);
          }
          else
          {
                // An empty request body still counts as success, so CreateCommand logs no failure
                // for it.
                retVal = true;                
          }
        }
      }
      catch (Exception ex)
      {
        _httpServer.Log(EventSeverity.Error, "IPRPost.CopyStreamBufferToCommandBody() - threw an exception: " + ex.Message + ", GUID is: " + guid, ClientLogging.IPRPost, true);
      }

      // False means an exception was raised or the input stream was null.
      return retVal;
    }

    /// <summary>
    /// True when the module manager lists an active feature module whose MID is
    /// WiFiBridgingModule-MID; an empty or missing list gives false. The module list is queried
    /// again on each read.
    /// </summary>
    public static bool IsWifiBridgingInstalled
    {
      get
      {
        bool isWiFiBridgingActive = false;

        List<IModule> moduleList;
        ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.ACTIVE, "FeatureModuleType", out moduleList);
        if (moduleList == null || moduleList.Count <= 0)
        {
          return false;
        }

        for (int x = 0; x < moduleList.Count; x++)
        {
          IModule module = moduleList[x];
          ModuleData module_data = module.ModuleData;
          if (module != null && module_data != null && module.ModuleData.MID.Equals("WiFiBridgingModule-MID"))
          {
            return true;
          }
        }

        return isWiFiBridgingActive;
      }
    }
  }
}
