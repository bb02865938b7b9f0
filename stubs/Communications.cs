// Stand-in for the maker's Communications library (CommPort: a device's USB or serial port, opened by its Windows
// device path). There are no such ports here: a port writes what it is sent into a file, and no device answers, so a
// read finds no data. The file is commport-<address>.bin (commport.bin without an address) in the folder the
// PathAccessor path "device-output" names (the temp folder's velneto-devices without that path).
using System;
using System.IO;
using System.Threading;
using Velneto.RetailPlatform.Config;

namespace Communications
{
    public enum ReadModeValue
    {
        ReadAvailableBytes,
        ReadExactByteCount
    }

    public interface ICommPort
    {
        string PortAddr { get; set; }
        bool OpenPort();
        void ClosePort();
        bool WriteData(byte[] data);
        bool ReadData(int maxBytes, ref byte[] response, ref uint bytesRead);
    }

    public class CommPort : ICommPort
    {
        private FileStream _file;
        private readonly ManualResetEvent _dataAvailable = new ManualResetEvent(false);

        public string PortAddr { get; set; }
        public ReadModeValue ReadMode { get; set; }
        public bool UseOverlappedIO { get; set; }
        public int BufferedReadBytesToRead { get; set; }

        /// <summary>Set when data has been read from the device: never here.</summary>
        public WaitHandle DataAvailableEvent
        {
            get { return _dataAvailable; }
        }

        /// <summary>The file that stands for the port.</summary>
        private string OutputFile
        {
            get
            {
                string folder = PathAccessor.GetPath("device-output");
                if (folder == null || folder.StartsWith("!"))
                    folder = Path.Combine(Path.GetTempPath(), "velneto-devices");
                else
                    folder = PathAccessor.Qualify(folder);
                string name = "commport";
                if (!string.IsNullOrEmpty(PortAddr))
                {
                    name += "-" + PortAddr;
                    foreach (char c in Path.GetInvalidFileNameChars())
                        name = name.Replace(c, '_');
                }
                return Path.Combine(folder, name + ".bin");
            }
        }

        public bool OpenPort()
        {
            try
            {
                string file = OutputFile;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                _file = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void ClosePort()
        {
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
        }

        public bool WriteData(byte[] data)
        {
            if (_file == null || data == null)
                return false;
            _file.Write(data, 0, data.Length);
            _file.Flush();
            return true;
        }

        /// <summary>No device answers: the read succeeds with no data.</summary>
        public bool ReadData(int maxBytes, ref byte[] response, ref uint bytesRead)
        {
            response = new byte[0];
            bytesRead = 0;
            return _file != null;
        }

        public void StartBufferedRead()
        {
        }

        public void ClearReadBuffer()
        {
            _dataAvailable.Reset();
        }

        public bool ReadBuffer(out byte[] response)
        {
            response = null;
            return false;
        }
    }
}
