using System;
using System.Text;
using System.IO;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Content Header for posting to an HTTP server in a form.
    /// </summary>
    public class FileFormDataContent : FormDataContent, IFileFormDataContent
    {
        #region Protected methods
        /// <summary>
        /// Formats the PreContent data and caches it to avoid reformatting.
        /// </summary>
        protected override byte[] PreContent
        {
            get
            {
                if (_preContent == null)
                {
                    StringBuilder content = new StringBuilder();
                    content.Append("Content-Disposition: form-data");
                    if (false == String.IsNullOrEmpty(Name))
                    {
                        content.Append("; name=\"" + Name + "\"");
                    }
                    if (false == String.IsNullOrEmpty(FilenameValue))
                    {
                        content.Append("; filename=\"" + FilenameValue + "\"");
                    }
                    content.Append(Environment.NewLine);
                    content.AppendLine("Content-Type: " + Type);

                    if (false == String.IsNullOrWhiteSpace(ContentID))
                    {
                        content.AppendLine("Content-ID: " + ContentID);
                    }

                    content.AppendLine(String.Empty);
                    _preContent = ValueEncoding.GetBytes(content.ToString());
                }

                return _preContent;
            }
        }

        /// <summary>
        /// Size overload returns the size of the stream (whether encoded or not).
        /// </summary>
        /// <returns>The size of the stream (whether encoded or not).</returns>
        protected override long GetDataLength()
        {
            if (-1 < _dataLength)
            {
                return _dataLength;
            }

            _dataLength = 0;
            if (String.IsNullOrWhiteSpace(FileName))
            {
                return _dataLength;
            }

            if (false == File.Exists(FileName))
            {
                throw new FileNotFoundException("The file does not exist; can't get the file length.", FileName);
            }

            using (var fileStream = File.OpenRead(FileName))
            {
                byte[] buffer = new byte[_BASE64_BUFFER_SIZE];
                int bytesRead = buffer.Length;
                while (bytesRead == buffer.Length)
                {
                    bytesRead = fileStream.Read(buffer, 0, buffer.Length);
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

        #region Constructors
        /// <summary>
        /// Constructor that uses the fileName for the name attribute and the local filename.
        /// </summary>
        /// <param name="type">The type of file, for example "image/jpeg".</param>
        /// <param name="name">The name of the form element to put in the name attribute.</param>
        /// <param name="fileName">The local file path and file name to post or send.</param>
        public FileFormDataContent(string type, string name, string fileName, bool isBase64EncodingNeeded)
            : base(name, null, isBase64EncodingNeeded)
        {
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
            Type = type;
            FilenameValue = Path.GetFileName(fileName);
            FileName = fileName;
        }

        /// <summary>
        /// Constructor that takes the filename value and the local file name.
        /// </summary>
        /// <param name="type">The type of file, for example "image/jpeg".</param>
        /// <param name="name">The name of the form element to put in the name attribute.</param>
        /// <param name="filenameValue">The name of the file, as it appears in the filename element value.</param>
        /// <param name="fileName">The local file path and file name to post or send.</param>
        public FileFormDataContent(string type, string name, string filenameValue, string fileName, bool isBase64EncodingNeeded)
            : base(name, null, isBase64EncodingNeeded)
        {
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
            Type = type;
            FilenameValue = filenameValue;
            FileName = fileName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The value that's placed in the filename attribute, as it appears and if uploaded to the server.
        /// </summary>
        public string FilenameValue { get; protected set; }

        /// <summary>
        /// The location and/or name of the file on the local file system.
        /// </summary>
        public string FileName { get; protected set; } 
        #endregion

        #region Public methods
        /// <summary>
        /// Write the content to the stream.
        /// </summary>
        /// <param name="destination">Location to write the content to.</param>
        /// <remarks>
        /// Note that the File will be read in chunks identified in a buffer at a time to limit
        /// memory usage, the file that's being read will remain loaded for the duration
        /// for this call until all the content has been sent.
        /// </remarks>
        public override void WriteToStream(Stream destination)
        {
            var totalBytes = Length;
            long bytesSent = 0;

            // send the pre-content
            destination.Write(PreContent, 0, PreContent.Length);
            bytesSent += PreContent.Length;

            // if empty name, do nothing
            if (String.IsNullOrWhiteSpace(FileName))
            {
                return;
            }

            // if file is missing, throw an exception
            if (false == File.Exists(FileName))
            {
                throw new FileNotFoundException("The file to write to the stream does not exist.", FileName);
            }

            try
            {
                // open the file and send the content by buffers
                byte[] buffer = new byte[_BASE64_BUFFER_SIZE];
                using (Stream fileStream = File.OpenRead(FileName))
                {
                    int bytesRead = buffer.Length;
                    long fileBytesSent = 0;
                    long fileLength = fileStream.Length;
                    string stringContent = null;
                    byte[] currentBytes = null;
                    while (bytesRead == buffer.Length)
                    {
                        bytesRead = fileStream.Read(buffer, 0, buffer.Length);
                        if (0 < bytesRead)
                        {
                            fileBytesSent += bytesRead;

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
                                ProgressCallback(bytesSent, totalBytes, fileBytesSent, fileLength);
                            }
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
    }
}
