using System;
using System.IO;
using System.Text;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Content header for a file chunk when uploading in chunks.
    /// </summary>
    public class FileChunkFormDataContent : FileFormDataContent, IChunkDataContent
    {
        #region Private Variables
        private FileStream _data;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor that sets the headers.
        /// </summary>
        /// <param name="type">The type of data in the data field.</param>
        /// <param name="name">The content.</param>
        /// <param name="data">The file stream to transfer when this member is called upon to do so.</param>
        public FileChunkFormDataContent(string type, string name, string fileName, FileStream data, bool isBase64EncodingNeeded)
            : base(type, name, fileName, isBase64EncodingNeeded)
        {
            _data = data;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Size overload returns the size of the stream (whether encoded or not).
        /// </summary>
        /// <returns>The size of the stream (whether encoded or not).</returns>
        protected override long GetDataLength()
        {
            if (_dataLength < 0)
            {
                _dataLength = 0;

                // set position to the start of the chunk
                _data.Position = ChunkStartIndex;

                // Get the using a buffer that fits within a chunk
                byte[] buffer = new byte[(_BASE64_BUFFER_SIZE < MaximumChunkSizeBytes) ? _BASE64_BUFFER_SIZE : MaximumChunkSizeBytes];
                int bytesRead = buffer.Length;
                while (bytesRead == buffer.Length && _data.Position < ChunkStartIndex + MaximumChunkSizeBytes)
                {
                    bytesRead = _data.Read(buffer, 0, (int)Math.Min(buffer.Length, ChunkStartIndex + MaximumChunkSizeBytes - _data.Position));
                    if (0 < bytesRead)
                    {
                        if (_isBase64EncodingNeeded)
                        {
                            _dataLength += ValueEncoding.GetByteCount(Convert.ToBase64String(buffer, 0, bytesRead));
                        }
                        else
                        {
                            _dataLength += ValueEncoding.GetByteCount(ValueEncoding.GetString(buffer, 0, bytesRead));
                        }
                    }
                }
            }
            return _dataLength;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Add the content to the destination stream.
        /// </summary>
        /// <param name="destination">The destination stream.</param>
        public override void WriteToStream(Stream destination)
        {
            var totalBytes = Length;
            long bytesSent = 0;

            // send the pre-content
            destination.Write(PreContent, 0, PreContent.Length);
            bytesSent = PreContent.Length;

            try
            {
                // set position to the start of the chunk
                _data.Position = ChunkStartIndex;

                // open the file and send the content by buffers
                byte[] buffer = new byte[(_BASE64_BUFFER_SIZE < MaximumChunkSizeBytes) ? _BASE64_BUFFER_SIZE : MaximumChunkSizeBytes];
                int bytesRead = buffer.Length;
                long chunkBytesSent = 0;
                long chunkLength = (MaximumChunkSizeBytes < (_data.Length - ChunkStartIndex)) ? MaximumChunkSizeBytes : (_data.Length - ChunkStartIndex);
                string stringContent = null;
                byte[] currentBytes = null;
                while (bytesRead == buffer.Length && _data.Position < ChunkStartIndex + MaximumChunkSizeBytes)
                {
                    bytesRead = _data.Read(buffer, 0, (int)Math.Min(buffer.Length, ChunkStartIndex + MaximumChunkSizeBytes - _data.Position));
                    if (0 < bytesRead)
                    {
                        chunkBytesSent += bytesRead;
                        if (_isBase64EncodingNeeded)
                        {
                            stringContent = Convert.ToBase64String(buffer, 0, bytesRead);
                        }
                        else
                        {
                            stringContent = ValueEncoding.GetString(buffer, 0, bytesRead);
                        }

                        currentBytes = ValueEncoding.GetBytes(stringContent);
                        destination.Write(currentBytes, 0, currentBytes.Length);
                        bytesSent += currentBytes.Length;
                        if (null != ProgressCallback)
                        {
                            ProgressCallback(bytesSent, totalBytes, chunkBytesSent, chunkLength);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Byte index in the overall stream where the chunk begins.
        /// </summary>
        public long ChunkStartIndex { get; set; }

        /// <summary>
        /// The maximum chunk size in bytes to upload for this chunk data content.
        /// </summary>
        public int MaximumChunkSizeBytes { get; set; }
        #endregion
    }
}
