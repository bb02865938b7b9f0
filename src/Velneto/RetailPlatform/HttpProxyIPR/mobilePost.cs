/*
 * Receives a mobile app's POST replies and matches each one to its queued command by the
 * Kiosk-GUID header. Process first parses the headers. For Phone/UserTermination it fails every
 * queued command and closes the mobile server. For an unknown GUID it drains and discards the
 * body. Otherwise it reads the body for the command: media bodies stream to a file through the
 * large-file helpers, and other bodies go into cmd.Data and optionally a copy file. The command's
 * IPRWaitEvent is then set to wake its waiter before the reply is sent. The file fields, ext and
 * filePath are per-request state shared by Process and the helpers.
 */
using Bonjour;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /*
     * Mobile applications use this to pass data back to the Proxy server, such as filter information.
     */
    public class MobilePost : PutGetBase
    {
        /// <summary>
        /// One instance serves one request, because the file streams and name parts below are
        /// filled in during Process.
        /// </summary>
        public MobilePost(HttpListenerContext context, HttpServer httpServer, string command, CommandQueue cq) 
        {
            _context = context;
            _httpServer = httpServer;
            _command = command;
            _cq = cq;
        }

        /// <summary>
        /// _imageFile is the copy of a non-media body, written only when the server's
        /// WriteMobilePostToFile is set. _largeFile receives media bodies. Each is null when
        /// closed, which the helpers rely on to skip a second open or close.
        /// </summary>
        private FileStream _imageFile = null;
        private FileStream _largeFile = null;

        /// <summary>
        /// Both are reset before each body read. They must be set before OpenLargeFile runs,
        /// because it builds its file name from them.
        /// </summary>
        private string  ext         = String.Empty;
        private string  filePath    = String.Empty;

        #region FileExtension
        /// <summary>
        /// Looks up the MIME type as a key in the IPRCaptureDevice\mimetypes config section,
        /// defaulting to "jpg", and adds a leading dot. A type with no entry therefore yields
        /// ".jpg".
        /// </summary>
        private string GetFileExtension (string mimetype)
        {
            string ext = String.Empty;

            ext = Cfg.GetString("IPRCaptureDevice\\mimetypes", mimetype, "jpg");

            return "." + ext;
        }
     #endregion

        /// <summary>
        /// Handles one POST from start to finish. The UserTermination branch returns early after
        /// doing its own counter decrements. Every other path closes the response in the finally
        /// block and then decrements both counters at the end.
        /// </summary>
        public void Process()
        {

            try
            {
                byte[] myReadBuffer;
                string contentLength    = String.Empty;
                string guid             = String.Empty;
                string contentType      = String.Empty;
                string noData           = String.Empty;
                string shutdownDetails  = String.Empty;
                string loginfo          = "Http POST headers are";
                bool   bodyIsNotImage   = false;
                // This increment is undone either inside the UserTermination branch or after the
                // outer try, never in both places.
                _cq.pendingPostResponses++;

                Stream ns = _context.Request.InputStream;
                // The command is the URL path without its leading '/'. It is compared exactly
                // below, so a query string prevents a match.
                string command = _context.Request.RawUrl.Substring(1);

                // On UserTermination the app gets an immediate 200, and only then are the waiters
                // on queued commands released.
                if (command.CompareTo("Phone/UserTermination") == 0)
                {
                    _context.Response.ContentType = "application/json";
                    _context.Response.ProtocolVersion = HttpVersion.Version11;
                    _context.Response.StatusCode= (int)HttpStatusCode.OK;
                    _context.Response.StatusDescription = "OK";
                    _context.Response.AddHeader("Kiosk-GUID", String.Empty);

                    if (ns != null)
                    {
                        ns.Close();
                    }
                    HttpServer.logIt(true, "Sending POST response to Phone/UserTermination, no GUID, status: 200 OK");
                    HttpServer.Indent -= 3;
                    _context.Response.Close();
                    _cq.pendingPostResponses--;
                    _cq.lastPost = DateTime.Now;
                    Command nextCmd;
                    // Each command GetNextCommand returns is given MobileStreamReadException,
                    // marked received, and has its IPRWaitEvent set. Whoever waits on it then
                    // wakes with an error instead of waiting out its timeout.
                    while ((nextCmd = _cq.GetNextCommand()) != null)
                    {
                        nextCmd.CmdAddServerError(ServerError.MobileStreamReadException);
                        nextCmd.CommandReceived = true;
                        nextCmd.IPRWaitEvent.Set();
                    }
                    _cq.CleanQueue();
                    // Termination is signalled after the queue is drained. The counters are
                    // decremented here because the return skips the decrements at the end of
                    // Process.
                    _cq.MobileTriggeredTerminate();
                    MobileListenerLauncher.numMobilePostThreads--;
                    _httpServer.CloseMobileServer(null);
                    return;
                }

                // timedOut records any failure while reading the body, which turns the final reply
                // into ResponseError even when the wait event was set.
                bool timedOut = false;
                // Checking Header Details of Http Packets
                NameValueCollection myKeys = _context.Request.Headers;
                // isResponseOk only chooses the wording of the debug log in the finally block.
                bool isResponseOk = false;
                int readLength = 0;
                int totalReadLength = 0;
                // lastPacket stays true until the first chunk is read. That chunk takes the setup
                // path that allocates buffers and opens files.
                bool lastPacket = true;
                // When true, the body is streamed to _largeFile instead of being stored in
                // cmd.Data.
                bool haveMobileData = false;

                try
                {
                    int headerEntryCount = myKeys.Count;
                    int index;
                    string[] values;
                    // Header names are matched case-insensitively and only the first value of each
                    // is kept. Any header not listed is appended to shutdownDetails, which is only
                    // logged.
                    for (index = 0; index < headerEntryCount; index++)
                    {
                        string key = myKeys.GetKey(index);
                        values = myKeys.GetValues(index);
                        switch (key.ToLowerInvariant())
                        {
                            case "content-type":
                                if (values.Length > 0)
                                {
                                    contentType = values[0];
                                }
                                loginfo = (loginfo + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty));
                                break;
                            case "content-length":
                                if (values.Length > 0)
                                {
                                    contentLength = values[0];
                                }
                                loginfo = (loginfo + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty));
                                break;
                            case "kiosk-guid":
                                if (values.Length > 0)
                                {
                                    guid = values[0];
                                }
                                loginfo = (loginfo + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty));
                                break;
                           case "no-data":
                                if (values.Length > 0)
                                {
                                    noData = values[0];
                                }
                                loginfo = (loginfo + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty));
                                break;
                            default:
                                shutdownDetails = (shutdownDetails + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty));
                                break;
                        }
                    }

                    String output = String.Format("MobilePost.Process() - Content-Type: {0}, Content-Length: {1}, Kiosk-GUID: {2}, NO-DATA: {3}{4}",
                        contentType, contentLength, guid, noData, shutdownDetails);

                    _httpServer.Log(EventSeverity.Informational, output, ClientLogging.MobilePost);
                    HttpServer.logIt("Http POST " + _context.Request.RawUrl, loginfo + shutdownDetails);

                    // Only the Phone/FullResolution and Phone/Thumbnail paths count as image
                    // bodies. For all other paths, debug logging prints each chunk as UTF-8 text.
                    if ((!command.Equals("Phone/FullResolution")) && (!command.Equals("Phone/Thumbnail")))
                    {
                        bodyIsNotImage = true;
                    }

                    
                    Command cmd = null;
                    // A null result means no queued command has this GUID, so the body is read and
                    // thrown away.
                    cmd = _cq.GetCommand(guid);
                    if (null == cmd)
                    {
                        _httpServer.Log(EventSeverity.Warning, "Unknown GUID: " + guid + ", flushing data", ClientLogging.MobilePost);
                        HttpServer.logIt(true, "Unknown GUID: " + guid + ", flushing data!");
                        HttpServer.Indent -= 3;

                        // Just overwrite 'read' buffer with unread ONLY portion and restart stream
                        try
                        {
                            long remainingContentLength;
                            // With no Content-Length, or a value of "0", draining is skipped.
                            // Otherwise reads continue until the header's byte count is consumed,
                            // a read returns 0, or shutdown begins. For example, 70000 bytes need
                            // at least three reads.
                            if ((0 < contentLength.Length) && (!contentLength.Equals("0")))
                            {
                                remainingContentLength = System.Convert.ToInt64(contentLength);
                                myReadBuffer = new byte[32768];
                                if (_context.Request.InputStream.CanTimeout)
                                {
                                    // With a 5-second read timeout, a stalled client makes Read
                                    // throw, and the catch below logs it.
                                    ns.ReadTimeout = 5000; /*5 seconds*/
                                }
                                _cq.lastRead = DateTime.Now;
                                do
                                {
                                    if (!ns.CanRead)
                                    {
                                        //The tests did not reveal a scenario where this was true. May signal possible network issue.
                                        Thread.Sleep(10);
                                        continue;
                                    }
                                    // Each read asks for at most 32767 bytes, one less than the
                                    // buffer. A result of 0 means the client has finished sending.
                                    totalReadLength += readLength = ns.Read(myReadBuffer, 0, myReadBuffer.Length - 1);
                                    if (0 == readLength)
                                    {
                                        break;
                                    }
                                    remainingContentLength -= readLength;
                                    _cq.lastRead = DateTime.Now;
                                    if (HttpServer.debug)
                                    {
                                        if (bodyIsNotImage)
                                        {
                                            string data = System.Text.Encoding.UTF8.GetString(myReadBuffer, 0, readLength);
                                            HttpServer.logIt(true, "read " + readLength + " bytes from phone (total " + totalReadLength + "):", data);
                                        }
                                        else
                                        {
                                            HttpServer.logIt(true, "read " + readLength + " bytes from phone (total " + totalReadLength + ")");
                                            HttpServer.Indent -= 3;
                                        }
                                    }
                                } while ((0 < remainingContentLength) && !MobileListenerLauncher.shuttingDown);
                            }
                            // Respond that Stream is Read Successfully
                            _context.Response.ProtocolVersion = HttpVersion.Version11;
                            // The unknown-GUID reply keeps status 200 with this description. The
                            // GUID header and isResponseOk are set only when the app actually sent
                            // a GUID.
                            _context.Response.StatusCode = (int)HttpStatusCode.OK;
                            _context.Response.StatusDescription = "Internal Server Error: Mobile GUID is incorrect.";
                            _httpServer.Log(EventSeverity.Error, "HttpServer.ResponseError() - 500 Internal Server Error. StatusDescription is: "
                                + _context.Response.StatusDescription,
                                ClientLogging.MobilePost, true);
                            if(guid != String.Empty)
                            {
                                _context.Response.AddHeader("Kiosk-GUID", guid);
                                isResponseOk = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            _httpServer.Log(EventSeverity.Error, "MobilePost.Process() exception while flushing/responding to unknown GUID: "
                                  + exc.Message, ClientLogging.IPRPost, true);
                            HttpServer.logIt(true, "MobilePost.Process() exception while flushing/responding to unknown GUID: "
                                  + exc.Message);
                            HttpServer.Indent -= 3;
                        }
                    }
                    else    // cmd != null
                    {
                        // A reply for a command never marked sent is still accepted. The flag is
                        // set here and a warning is logged.
                        if (!cmd.CommandSent)
                        {
                            cmd.CommandSent = true;
                            _httpServer.Log(EventSeverity.Warning, "MobilePost.Process() - command not marked sent for GUID: " + guid, ClientLogging.IPRPost, true);
                            HttpServer.logIt(true, "Command not marked sent (MaxMobilePostDelay too small?) GUID: " + guid);
                            HttpServer.Indent -= 3;
                        }
                        // The command is marked received and taken off the watch list that
                        // MobileGet added it to, before the body is read. The reply therefore
                        // counts as answered even if reading fails.
                        cmd.CommandReceived = true;
                        _cq.RemoveCommandFromWatchList(guid);

                        // The error is recorded, and the empty length also routes the request to
                        // the no-content branch below.
                        if (contentLength.Length <= 0)
                        {
                            // Mobile App did not specify ContentLength, we can't continue properly
                            cmd.CmdAddServerError(ServerError.MobileContentLengthError);
                        }

                        // read and queue mobile response:
                        int writeLength = 0;
                        long ContentLength = 0;
                        Boolean inputStreamCompleted = false;

                        ext = String.Empty;
                        filePath = String.Empty;

                        // ContentLength counts down the bytes still expected, and only on the
                        // media path. Convert.ToInt64 throws on a non-numeric header, and the
                        // outer catch logs that.
                        ContentLength = (0 < contentLength.Length) ? System.Convert.ToInt64(contentLength) : 0;

                        myReadBuffer = new byte[32768];
                        // The body is read only when Content-Length is present and not "0".
                        // Otherwise the NO-DATA or protocol-error branch runs.
                        if ((cmd != null) && (0 < contentLength.Length) && ((contentLength.CompareTo("0") != 0)))
                        {
                            _httpServer.Log(EventSeverity.Informational, "MobilePost.Process() - null != cmd is NOT null., " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose);
                            if (0 < contentType.Length)
                            {
                                cmd.ContentType = contentType;
                            }
                            else
                            {
                                cmd.CmdAddServerError(ServerError.MobileContentTypeError);
                                _httpServer.Log(EventSeverity.Error, "MobilePost.Process Content-type from Mobile is empty., " + cmd.GetCommandLog(), ClientLogging.MobilePost, true);
                            }
                            _httpServer.Log(EventSeverity.Informational, "MobilePost.Process() Start of writing stream to Command.Data buffer., " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose);
                            try
                            {
                                _cq.lastRead = DateTime.Now;
                                try
                                {
                                    if (_context.Request.InputStream.CanTimeout)
                                    {
                                        ns.ReadTimeout = 5000; /*5 seconds*/
                                    }
                                    else
                                    {
                                        _httpServer.Log(EventSeverity.Informational, "MobilePost.Process() InputStream does NOT support ReadTimeout, " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    _httpServer.Log(EventSeverity.Error, "MobilePost.Process() exception setting ns.ReadTimeout: " + exc.Message + ", " + cmd.GetCommandLog(), ClientLogging.MobilePost, true);
                                }

                                // Video content types and the two image paths stream to a file.
                                // Everything else is buffered into cmd.Data.
                                if (contentType.Contains("video"))
                                {
                                    haveMobileData = true;
                                }
                                else
                                {
                                    if (!bodyIsNotImage)
                                    {
                                        haveMobileData = true;
                                    }
                                }

                                // The loop repeats while the last read returned data and the body
                                // is neither complete nor interrupted by shutdown. A continue
                                // jumps to that condition with the previous readLength, so CanRead
                                // being false before any read ends the loop.
                                do
                                {
                                    if (!ns.CanRead)
                                    {
                                        _httpServer.Log(EventSeverity.Debug, "MobilePost.Process() InputStream cannot be read at this time, " + cmd.GetCommandLog(), ClientLogging.MobilePost, true);
                                        HttpServer.logIt("MobilePost.Process() CanRead is false, sleeping 10 ms");
                                        HttpServer.Indent -= 3;
                                        Thread.Sleep(10);
                                        continue;
                                    }
                                    totalReadLength += readLength = ns.Read(myReadBuffer, 0, myReadBuffer.Length - 1);
                                    _cq.lastRead = DateTime.Now;
                                    if (HttpServer.debug)
                                    {
                                        if (bodyIsNotImage)
                                        {
                                            string data = System.Text.Encoding.UTF8.GetString(myReadBuffer, 0, readLength);
                                            HttpServer.logIt(true, "read " + readLength + " bytes from phone (total " + totalReadLength + "):", data);
                                        }
                                        else
                                        {
                                            HttpServer.logIt(true, "read " + readLength + " bytes from phone (total " + totalReadLength + ")");
                                            HttpServer.Indent -= 3;
                                        }
                                    }

                                    // Only the first chunk allocates cmd.Data or opens the files.
                                    // Later chunks append through the else-if branch.
                                    if (lastPacket)
                                    {

                                        lastPacket = false;
                                        int imageStartOffset = 0;

                                        if (!haveMobileData)
                                        {
                                            // cmd.Data is sized from the header, so a 5000-byte
                                            // Content-Length gives a 5000-byte array.
                                            // imageStartOffset is 0, so the whole first chunk is
                                            // copied into it.
                                            cmd.Data = new byte[System.Convert.ToInt32(contentLength) - imageStartOffset];
                                            if (bodyIsNotImage && _httpServer.WriteMobilePostToFile)
                                            {
                                                // The copy file exists only when the server's
                                                // WriteMobilePostToFile setting is on.
                                                OpenFile(guid);
                                            }
                                            if (imageStartOffset < readLength)
                                            {
                                                int imageSize = readLength - imageStartOffset;
                                                cmd.WriteData(myReadBuffer, imageStartOffset, imageSize);
                                                if (bodyIsNotImage && _httpServer.WriteMobilePostToFile)
                                                {
                                                    WriteFile(myReadBuffer, imageStartOffset, imageSize);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The command's REQUESTED_FILE header supplies the
                                            // target path. Without it, filePath stays empty and
                                            // OpenLargeFile uses its fallback directory together
                                            // with the GUID and ext.
                                            if (0 < cmd.HeaderList.Count && cmd.HeaderList.ContainsKey("REQUESTED_FILE"))
                                            {
                                                string requestedFileName = cmd.HeaderList["REQUESTED_FILE"];
                                                if (requestedFileName != String.Empty)
                                                {
                                                    try
                                                    {
                                                        //Check the extension of the mobile requested filename.
                                                        //If the extension is not JPG, we shall check the first 2 bytes of the received data
                                                        //to check if the received data is JPG. If so, we shall rename the filename to .JPG.
                                                        //This requirement has been put to cater to the http post sent by the Android mobile application.
                                                        if (Path.GetExtension(requestedFileName).ToLowerInvariant() != ".jpg" && readLength > 3)
                                                        {
                                                            // The first two bytes are read big-endian. FF D8,
                                                            // the JPEG start marker the comment above refers to,
                                                            // gives 0xffd8. In that case "photo.heic" becomes
                                                            // "photo.jpg", and the new name is stored under
                                                            // ModifiedFileName.
                                                            int magic = myReadBuffer[0] << 8 | myReadBuffer[1];

                                                            if (magic == 0xffd8)
                                                            {
                                                                index = requestedFileName.LastIndexOf('.');
                                                                // The rename needs a '.' after the first character.
                                                                // A name without one keeps its original form.
                                                                if (index > 0)
                                                                {
                                                                    requestedFileName = requestedFileName.Substring(0, index) + ".jpg";
                                                                    HttpServer.logIt(true, "name changed to "+requestedFileName);
                                                                    HttpServer.Indent -= 3;

                                                                    cmd.HeaderList.Add("ModifiedFileName", requestedFileName);                                                                       
                                                                }
                                                            }                                        
                                                           HttpServer.logIt(true, "magic = " + magic.ToString("X4"));
                                                           HttpServer.Indent -= 3;
                                                        }
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        _httpServer.Log(EventSeverity.Error, "MobilePost.Process() exception examining fileType: " + exc.Message, ClientLogging.MobilePost, true);
                                                    }
                                                }
                                                // filePath takes the possibly renamed name, which
                                                // OpenLargeFile then uses as the output path.
                                                filePath = requestedFileName;
                                            }

                                            ext = GetFileExtension(contentType);

                                            // OpenLargeFile rethrows if the open fails. That lands
                                            // in the catch after the loop, which marks the read as
                                            // failed.
                                            OpenLargeFile(guid);

                                            if (imageStartOffset < readLength)
                                            {
                                                int imageSize = readLength - imageStartOffset;
                                                WriteLargeFile(myReadBuffer, imageStartOffset, imageSize);

                                                // The remaining count drops by every chunk. For
                                                // example, 70000 bytes read as 32767, 32767 and 4466
                                                // reach 0.
                                                ContentLength = ContentLength - readLength;
                                            }
                                        }
                                    }
                                    else if (0 < readLength)
                                    {
                                        if (!haveMobileData)
                                        {
                                            writeLength = cmd.WriteData(myReadBuffer, 0, readLength);
                                            if (bodyIsNotImage && _httpServer.WriteMobilePostToFile)
                                            {
                                                WriteFile(myReadBuffer, 0, readLength);
                                            }
                                        }
                                        else
                                        {
                                            WriteLargeFile(myReadBuffer, 0, readLength);

                                            ContentLength = ContentLength - readLength;
                                        }
                                    }

                                    // Media bodies count as complete when a read returns 0 after
                                    // exactly Content-Length bytes. Buffered bodies count as
                                    // complete when a read returns 0 and writeLength is 0. The
                                    // loop also stops on any zero read, and the finally block
                                    // closes both files either way.
                                    if ((0 == readLength) && (0 == writeLength) ||
                                        ((0 == readLength) && (0 == ContentLength) && haveMobileData))
                                    {
                                        inputStreamCompleted = true;
                                        if (!haveMobileData)
                                        {
                                            if (bodyIsNotImage && _httpServer.WriteMobilePostToFile)
                                            {
                                                CloseFile();
                                            }
                                        }
                                        else
                                        {
                                            CloseLargeFile();
                                        }
                                    }
                                } while ((0 < readLength) && (!inputStreamCompleted && !MobileListenerLauncher.shuttingDown));
                            }
                            catch (Exception exc)
                            {
                                // Any exception here, not only a timeout, sets timedOut and
                                // records MobileStreamReadTimeoutError. A NO-DATA reason is filled
                                // in if the app did not send one.
                                timedOut = true;
                                cmd.CmdAddServerError(ServerError.MobileStreamReadTimeoutError);
                                if (noData.Length == 0)
                                {
                                    noData = "Mobile Stream Read timed out";
                                }
                                _httpServer.Log(EventSeverity.Error, "MobilePost.Process() - Exception reading mobile data or writing stream to Command.Data buffer: " + exc.Message, ClientLogging.MobilePost, true);
                            }
                            if (!MobileListenerLauncher.shuttingDown)
                            {
                                _httpServer.Log(EventSeverity.Informational, "MobilePost.Process() - Done writing to cmd.Data buffer. Data size is: " + cmd.WriteLength.ToString() + ", " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose);
                            }
                        }
                        else
                        {
                            // If the app sent NO-DATA, only a warning is logged. Otherwise noData
                            // is set so the NO-DATA handling below still runs.
                            if (0 < noData.Length)
                            {
                                _httpServer.Log(EventSeverity.Warning, "NO-DATA indicated by mobile app, Kiosk-GUID is: " + guid
                                                                + " Content-Length is : " + contentLength
                                                                + " " + noData,
                                                                ClientLogging.MobilePost, true);

                            }
                            else
                            {
                                _httpServer.Log(EventSeverity.Error, "Mobile app protocol error!  No content provided, Kiosk-GUID is: " + guid
                                                               + " Content-Length is : " + contentLength,
                                                               ClientLogging.MobilePost, true);
                                noData = "Mobile app protocol error";
                            }

                        }

                        // NO-DATA, shutdown, or a queue that is no longer listening puts the
                        // reason into the command's headers for its waiter. Any partly written
                        // media file is closed before it is deleted.
                        if ((0 < noData.Length) || MobileListenerLauncher.shuttingDown || (!_cq.IsMobileListening))
                        {
                            if (noData.Length == 0)
                            {
                                noData = "Transfer aborted due to shutdown";
                            }
                            cmd.HeaderList.Add("NO-DATA", noData);

                            if (haveMobileData)
                            {
                                CloseLargeFile();
                                if (System.IO.File.Exists(filePath)) 
                                {
                                    System.IO.File.Delete(filePath);
                                }
                            }
                        }

                        // Set returns true when the event was signalled. ResponseOK is used only
                        // if that succeeded and no read failure occurred; otherwise ResponseError
                        // reports the command's state.
                        if (cmd.IPRWaitEvent.Set() && !timedOut)
                        {
                            _httpServer.ResponseOK(ref _context);
                        }
                        else
                        {
                            _httpServer.ResponseError(ref _context, cmd);
                        }
                        // The GUID is echoed back on both the success and the error reply.
                        _context.Response.AddHeader("Kiosk-GUID", guid);
                        isResponseOk = true;

                    }//End of Else of (null == cmd)
                }
                catch (Exception exc)
                {
                        _httpServer.Log(EventSeverity.Error, "MobilePost.Process() exception in headers or data section: "+
                            exc.ToString(), ClientLogging.MobilePost, true);
                }
                finally
                {
                    // Both close helpers do nothing when their stream is null, so calling them
                    // here is harmless after the loop has already closed the files.
                    CloseFile();
                    CloseLargeFile();

                    //Response.Close() InternalDispose() - to accommodate graceful shutdown
                    ns.Close();

                    // Log response (BEFORE CLOSING MobilePost STREAM IN CASE WE CN'T READ HEADERS ANYMORE
                    if (HttpServer.debug)
                    {
                        NameValueCollection rKeys = _context.Response.Headers;
                        string loginf = "Response headers are";
                        foreach (string key in rKeys)
                        {
                            string[] values = rKeys.GetValues(key);
                            loginf = loginf + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty);
                        }
                        if (isResponseOk)
                        {
                            HttpServer.logIt(true, "Sending POST response, GUID: " + guid +
                                ", status: " + _context.Response.StatusCode + " " +
                                _context.Response.StatusDescription, loginf);
                        }
                        else
                        {
                            HttpServer.logIt(true, "Sending abridged POST response, GUID: " + guid +
                                ", status: " + _context.Response.StatusCode + " " +
                                _context.Response.StatusDescription, loginf);
                        }
                    }
                    // The response is closed on every non-UserTermination path, and lastPost
                    // records the time.
                    _context.Response.Close();
                    _cq.lastPost = DateTime.Now;
                }
            }
            catch (Exception exc)
            {
                // Exceptions raised during shutdown are not logged.
                if (!MobileListenerLauncher.shuttingDown)
                {
                    _httpServer.Log(EventSeverity.Error, "MobilePost.Process() exception in accessing headers, UserTermination response, or finally logic: " +
                        exc.ToString(), ClientLogging.MobilePost, true);
                }
            }
            // Every path except UserTermination reaches these decrements, including those that
            // threw.
            _cq.pendingPostResponses--;
            MobileListenerLauncher.numMobilePostThreads--;
        }
        /// <summary>
        /// Creates or truncates a copy file named after the GUID with an .xml extension, in a fixed
        /// directory, at most once per request. If that fails, the error is logged and WriteFile
        /// then skips writes because the stream is null.
        /// </summary>
        private void OpenFile(String guid)
        {
            try
            {
                if (null == _imageFile)
                {
                    string debugFileName = @"C:\temp\" + guid + ".xml";
                    FileInfo xFile = new FileInfo(debugFileName);
                    _imageFile = new FileStream(debugFileName, FileMode.Create, FileAccess.Write);
                    HttpServer.logIt("OpenFile for guid " + guid + ", opened " + debugFileName);
                    HttpServer.Indent -= 3;
                }
            }
            catch (Exception exc)
            {
                _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
            }
        }

        /// <summary>
        /// Does nothing when no copy file is open. A write error is logged, not thrown, so the body
        /// read continues.
        /// </summary>
        private void WriteFile(byte[] myReadBuffer, int imageStartOffset, int writeLength)
        {
            if (null != _imageFile)
            {
                try
                {
                    string data = System.Text.Encoding.UTF8.GetString(myReadBuffer, imageStartOffset, writeLength);
                    _imageFile.Write(myReadBuffer, imageStartOffset, writeLength);
                }
                catch (Exception exc)
                {
                    _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
                }
            }
        }

        /// <summary>
        /// Setting the field to null after closing lets both the loop and the finally block call
        /// this without a second close.
        /// </summary>
        private void CloseFile()
        {
            if (null != _imageFile)
            {
                try
                {
                    _imageFile.Flush();
                    _imageFile.Close();
                    _imageFile = null;
                }
                catch (Exception exc)
                {
                    _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
                }
            }
        }

        /// <summary>
        /// Writes to filePath when REQUESTED_FILE supplied one; otherwise it uses a fixed scratch
        /// directory plus the GUID and ext. FileMode.Create overwrites any existing file. Unlike
        /// OpenFile, it rethrows after logging, so the body read stops.
        /// </summary>
        private void OpenLargeFile(String guid)
        {
            try
            {
                if (null == _largeFile)
                {
                    string debugFileName = string.Empty;

                    // not enough info received from mobile to get file path, so we are getting it from config,
                    if (filePath != string.Empty)
                    {
                        debugFileName = filePath;
                    }
                    else
                    {
                        string localDirectory = @"E:\scratch\IPR-WiFi\";
                        debugFileName = localDirectory + guid + ext;
                    }

                    _largeFile = new FileStream(debugFileName, FileMode.Create, FileAccess.Write);
                    HttpServer.logIt(true,"OpenLargeFile for guid " + guid + ", opened " + debugFileName);
                    HttpServer.Indent -= 3;
                }
            }
            catch (Exception exc)
            {
                _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
                throw;
            }
        }

        /// <summary>
        /// Does nothing when no media file is open. A write error is logged and the read continues,
        /// so the file can end up shorter than Content-Length.
        /// </summary>
        private void WriteLargeFile(byte[] myReadBuffer, int imageStartOffset, int writeLength)
        {
            if (null != _largeFile)
            {
                try
                {
                    _largeFile.Write(myReadBuffer, imageStartOffset, writeLength);
                }
                catch (Exception exc)
                {
                    _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
                }
            }
        }

        /// <summary>
        /// The stream is flushed and closed before being cleared. The NO-DATA path relies on this
        /// closing the file before File.Delete runs.
        /// </summary>
        private void CloseLargeFile()
        {
            if (null != _largeFile)
            {
                try
                {
                    _largeFile.Flush();
                    _largeFile.Close();
                    _largeFile = null;
                }
                catch (Exception exc)
                {
                    _httpServer.Log(EventSeverity.Error, "MobilePost.OpenFile() - threw an exception: " + exc.ToString(), ClientLogging.MobilePost, true);
                }
            }
        }


        private const int iPhoneWriteSize = 32768;

    }//End of Class
}
