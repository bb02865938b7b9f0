using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Override the WriteToStream method to implement single part body
    /// upload.
    /// </summary>
    public class SinglePartRequestBody : IRequestBody
    {
        private byte[] CRLF;
        private Encoding ENCODING = Encoding.UTF8;

        public SinglePartRequestBody()
        {
            CRLF = ENCODING.GetBytes("\r\n");
        }

        public bool WriteToStream(Stream stream)
        {
            bool writeSuccessful = true;
            if (BodyParts.Count > 1)
            {
                writeSuccessful = false;
                throw new InvalidOperationException("Multiple BodyParts defined for SinglePartRequestBody.");
            }

            var bodyPart = BodyParts[0];
            // if the same part is a file upload
            if (FileBodyPartNames.Contains(bodyPart.Name))
            {
                string fullFileSpec = bodyPart.Content;

                // Use memory stream as a funnel for the file data.
                byte[] fileBytes = File.ReadAllBytes(fullFileSpec);
                MemoryStream filteredFileStream = new MemoryStream();
                filteredFileStream.Write(fileBytes, 0, fileBytes.Length);

                // Write the file data to the RequestStream in blocks of 4kb.
                long streamSize = filteredFileStream.Length;
                byte[] buff = new byte[Math.Min(4096, streamSize)];

                // Go to the beginning of the stream
                filteredFileStream.Seek(0, SeekOrigin.Begin);

                // Read and write
                int bytesRead;
                while ((bytesRead = filteredFileStream.Read(buff, 0, buff.Length)) != 0)
                {
                    stream.Write(buff, 0, bytesRead);
                }
            }
            else
            {
                // Write out the content.
                byte[] bytes = ENCODING.GetBytes(bodyPart.Content);
                stream.Write(bytes, 0, bytes.Length);
            }

            return writeSuccessful;
        }

        /// <summary>
        /// a list of RequestBodyPart objects
        /// </summary>
        public List<RequestBodyPart> BodyParts { get; set; }

        /// <summary>
        /// a list of request body part names defining which parts are going 
        /// to be uploaded in binary encoding.
        /// </summary>
        public List<string> FileBodyPartNames { get; set; }

        public string Boundary { get; set; }
    }
}
