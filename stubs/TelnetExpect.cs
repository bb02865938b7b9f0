// Stand-in for the TelnetExpect library (not served by the registry): a telnet stream that passes the bytes through (no option negotiation) and an expecter that reads until a regular expression matches.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace TelnetExpect
{
    public enum TelnetOption { Echo = 1 }

    public class TelnetStream : Stream
    {
        private readonly Stream inner;

        public TelnetStream(Stream inner)
        {
            this.inner = inner;
        }

        public TelnetOption RemoteOption { get; private set; }
        public bool RemoteOptionOn { get; private set; }

        // kept only: no option is negotiated with the other end
        public void SetRemoteMode(TelnetOption option, bool on)
        {
            RemoteOption = option;
            RemoteOptionOn = on;
        }

        public override bool CanRead { get { return inner.CanRead; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return inner.CanWrite; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { return inner.Read(buffer, offset, count); }
        public override void Write(byte[] buffer, int offset, int count) { inner.Write(buffer, offset, count); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override void Close()
        {
            inner.Close();
            base.Close();
        }
    }

    public class RegExpector
    {
        private readonly Stream stream;

        public RegExpector(Stream stream)
        {
            this.stream = stream;
        }

        // what the last Expect read, up to and with the match
        public string ReadDuringExpect { get; private set; }

        // reads until the text read matches the pattern; the stream's end before that is an IOException
        public void Expect(string pattern)
        {
            var regex = new Regex(pattern);
            var text = new StringBuilder();
            var one = new byte[1];
            while (!regex.IsMatch(text.ToString()))
            {
                if (stream.Read(one, 0, 1) <= 0)
                {
                    ReadDuringExpect = text.ToString();
                    throw new IOException("end of stream before '" + pattern + "'");
                }
                text.Append((char)one[0]);
            }
            ReadDuringExpect = text.ToString();
        }

        public void SendLine(string line)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
