/*
 * Downloads a URL's response body to a file on disk. DownloadFile requests the URL and hands the
 * response stream to DoCreateTheFile, which creates the target folder and copies the stream in
 * fixed-size chunks. The response is closed in a finally block, and errors from closing are
 * swallowed.
 */
using System.IO;
using System.Net;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public class HttpDownloader : IHttpDownloader
    {

        public void DownloadFile(string url, string path)
        {
            Stream stream = null;
            // Request and GetResponse run before the try, so a failure here throws before any file
            // is created.
            WebRequest request = WebRequest.Create(url);
            WebResponse response = request.GetResponse();

            try
            {
                stream = response.GetResponseStream();
                DoCreateTheFile(stream, path);
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch
                {
                    //ignore as we are shutting down
                }
            }
        }

        private string DoCreateTheFile(Stream stream, string path)
        {
            var upperBound = 1024 * 256;
            var bytes = new byte[upperBound];
            long totalBytesRead = 0;

            // Missing folders on the path are created first, and File.Create then overwrites any
            // existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            using (var fs = File.Create(path))
            {
                var count = ReadFromStream(stream, bytes, bytes.Length);
                // Only a read of zero bytes, meaning end of stream, ends the loop, so short reads
                // simply write fewer bytes.
                while (count > 0)
                {
                    totalBytesRead += count;
                    fs.Write(bytes, 0, count);

                    count = ReadFromStream(stream, bytes, bytes.Length);
                }
            }

            return path;
        }

        private int ReadFromStream(Stream stream, byte[] buffer, int maxBytesToRead)
        {
            var numBytesToRead = maxBytesToRead;
            var numBytesRead = 0;
            numBytesRead = stream.Read(buffer, 0, numBytesToRead);
            return numBytesRead;
        }

    }
}
