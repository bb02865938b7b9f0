using System.Runtime.CompilerServices;

using System.IO;
using System.Net;

namespace Velneto.PM.AppObjects
{
  public class RequestState
  {

    const int BUFFER_SIZE = 1024;
    //  This is the file stream that will be used to save the downloaded file to disk.
    public FileStream DownloadedFile;
    // This is the size of the file that is being downloaded.
    public int FileSize;
    // This is the total number of bytes of the file that have been downloaded so far.
    public int BytesRead;
    // This is the buffer that will be used to hold the downloaded file as it is retrieved from the web server.
    public byte[] bufferRead;

    public int BufferSize
    {
      get { return _bufferSize; }
      set
      {
        _bufferSize = value;
        bufferRead = new byte[_bufferSize];
      }
    }

    private int _bufferSize = BUFFER_SIZE;

    // This is the WebRequest object that is used to make the request to the web server to get the file to download.
    public WebRequest request;
    //  This is the response object that will be used to get the response stream returned from the web server
    // containing the file to download.
    public WebResponse response;
    // This is the stream that is linked to the corresponding web response object from the web server.
    public Stream responseStream;
    //  This boolean value is used to indicate whether the file download process is being aborted.
    public bool aborting;

    public RequestState()
    { // constructor - setup the state object...
      bufferRead = new byte[_bufferSize];
      request = null;
      responseStream = null;
      // element init...
      FileSize = 0;
      BytesRead = 0;
      DownloadedFile = null;
      aborting = false;
    }

    /// <summary>
    /// Returns the percent completed as an integer between 0-100% complete.
    /// </summary>
    public int PercentComplete
    {
      get
      {
        if (FileSize <= 0)
          return 0;
        return (int)((double)BytesRead / FileSize * 100d);
      }
    }
  }
}
