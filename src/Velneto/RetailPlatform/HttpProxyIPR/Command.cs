/*
 * Command holds one proxied command's state, with two byte buffers, Data and Body, each filled and
 * drained by its own write and read methods. Every method copies as much as fits and moves its own
 * cursor forward. The CommandSent and CommandReceived setters record send times, a waiting flag
 * and a send count, which CommandQueue uses for timeouts and retries. Data and Body must be
 * assigned before any read or write call.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    public class Command
    {
        //-- constructor
        public Command(HttpServer httpServer)
        {
            _httpServer = httpServer;
        }

        // read data as a response to IPR command
        public int ReadData(byte[] buffer, int start, int length)
        {
            int retSize = 0;

            // The test uses a strict less-than, so a request for exactly the remaining bytes goes
            // through the else branch, which copies the same amount; e.g. Data.Length 10, index 4,
            // length 6 copies 6 and returns 6, and later calls return 0.
            if (nReadDataIndex + length < Data.Length)
            {
                Buffer.BlockCopy(Data, nReadDataIndex, buffer, start, length);
                retSize = length;
            }
            else
            {
                Buffer.BlockCopy(Data, nReadDataIndex, buffer, start, Data.Length - nReadDataIndex);
                retSize = Data.Length - nReadDataIndex;
            }
            nReadDataIndex += retSize;
            return retSize;
        }

        // write data as a response to WNECommand
        public int WriteData(byte[] buffer, int start, int length)
        {
            int retSize = 0;

            // Writes are clamped to the remaining capacity, so the caller can get back less than
            // it offered; e.g. Data.Length 8, index 5, length 10 copies 3 bytes and returns 3.
            if (length > Data.Length - nWriteDataIndex)
            {
                Buffer.BlockCopy(buffer, start, Data, nWriteDataIndex, Data.Length - nWriteDataIndex);
                retSize = Data.Length - nWriteDataIndex;
            }
            else
            {
                Buffer.BlockCopy(buffer, start, Data, nWriteDataIndex, length);
                retSize = length;
            }
            nWriteDataIndex += retSize;
            return retSize;
        }

        // read from http data
        public int ReadBody(byte[] buffer, int start, int length)
        {
            int retSize = 0;

            // Same clamping as ReadData, but driven by nReadBodyIndex, which can be rewound from
            // outside for a resend.
            if (nReadBodyIndex + length < Body.Length)
            {
                Buffer.BlockCopy(Body, nReadBodyIndex, buffer, start, length);
                retSize = length;
            }
            else
            {
                Buffer.BlockCopy(Body, nReadBodyIndex, buffer, start, Body.Length - nReadBodyIndex);
                retSize = Body.Length - nReadBodyIndex;
            }
            nReadBodyIndex += retSize;
            return retSize;
        }

        // write http data from the HTTP server to be sent to E&D mobile
        public int WriteBody(byte[] buffer, int start, int length)
        {
            int retSize = 0;

            // Writes past the end of Body are clamped to the remaining space, as in WriteData.
            if (length > Body.Length - nWriteBodyIndex)
            {
                Buffer.BlockCopy(buffer, start, Body, nWriteBodyIndex, Body.Length - nWriteBodyIndex);
                retSize = Body.Length - nWriteBodyIndex;
            }
            else
            {
                Buffer.BlockCopy(buffer, start, Body, nWriteBodyIndex, length);
                retSize = length;
            }
            nWriteBodyIndex += retSize;
            return retSize;
        }

        public string CommandGUID { get; set; }

        public string CommandName { get; set; }

        public long ContentLength { get; set; }

        public string ContentType { get; set; }

        public Dictionary<string, string> HeaderList
        {
            get { return _headerList; }
        }
        public string GetCommandLog()
        {
            return (" GUID is: " + CommandGUID);
        }

        public int Priority { get; set; }

        private List<ServerError> _ServerError = new List<ServerError>();
        /// <summary>
        /// HeaderList returns this same dictionary, so entries added through either name are
        /// shared.
        /// </summary>
        public Dictionary<string, string> _headerList = new Dictionary<string, string>();
        public List<ServerError> CmdServerError()
        {
            return _ServerError;
        }

        public bool CommandSent
        {
            get
            {
                return commandSent;
            }
            set
            {
                // Every assignment of true counts as a new send attempt, even if the flag is
                // already true. Assigning false keeps sentCount, so retries add up against the
                // queue's maximum.
                if (value == true)
                {
                    waiting = true;
                    sentTime = System.DateTime.Now;
                    sentCount++;
                }
                commandSent = value;
            }
        }

        public bool CommandReceived
        {
            get
            {
                return commandReceived;
            }
            set
            {
                // Clearing waiting here ends the attempt that CommandSent started.
                if (value == true)
                {
                    waiting = false;
                    receivedTime = System.DateTime.Now;
                }
                commandReceived = value;
            }
        }

        public bool CommandFullfilled { get; set; }

        public void CmdAddServerError(ServerError error)
        {
            _ServerError.Add(error);
        }

        public AutoResetEvent IPRWaitEvent { get; set; }

        //-- properties
        public byte[] Body { get; set; }

        /// <summary>
        /// Counts the bytes written so far, not Body.Length, so readers that log or decode the body
        /// use only the filled part.
        /// </summary>
        public long BodyLength
        {
            get { return nWriteBodyIndex; }
        }

        public byte[] Data { get; set; }

        public int WriteLength
        {
            get { return nWriteDataIndex; }
        }

        private HttpServer _httpServer;

        private bool commandSent;

        private bool commandReceived;

        /// <summary>
        /// sentTime is the time of the latest attempt; CommandQueue measures its post delay from
        /// it.
        /// </summary>
        public DateTime sentTime, receivedTime;

        public int sentCount;

        public bool isMetaData;

        public bool waiting;

        private int nWriteBodyIndex;

        /// <summary>
        /// Public so the queue can reset it to zero and replay the body when it requeues an ignored
        /// command.
        /// </summary>
        public int nReadBodyIndex;

        private int nReadDataIndex;

        private int nWriteDataIndex;
    }
}
