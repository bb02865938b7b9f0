// Stand-in for the J# runtime (vjslib: java.io, java.util, java.util.zip): the classes 273_Zipper uses, doing the work through System.IO and System.IO.Compression.
using System;
using System.Collections;
using System.IO.Compression;

namespace java.io
{
    public class IOException : Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, Exception inner) : base(message, inner) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message, Exception inner) : base(message, inner) { }
    }

    internal static class JPath
    {
        // J# on Windows takes both separators; here a '\' written by the caller is a separator too
        public static string Local(string path)
        {
            return System.IO.Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        public static IOException Wrap(Exception e)
        {
            if (e is IOException io) return io;
            if (e is System.IO.InvalidDataException) return new java.util.zip.ZipException(e.Message, e);
            return new IOException(e.Message, e);
        }
    }

    public class File
    {
        private readonly string path;

        public File(string pathname)
        {
            path = JPath.Local(pathname);
        }

        public string getName()
        {
            return System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
        }

        public string getAbsolutePath()
        {
            return System.IO.Path.GetFullPath(path);
        }

        public bool isFile()
        {
            return System.IO.File.Exists(path);
        }

        public bool isDirectory()
        {
            return System.IO.Directory.Exists(path);
        }

        // milliseconds since 1970, 0 when the file is not there
        public long lastModified()
        {
            if (!isFile() && !isDirectory()) return 0;
            return new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds();
        }

        // names of the folder's entries, null when this is not a folder
        public string[] list()
        {
            if (!isDirectory()) return null;
            try
            {
                string[] all = System.IO.Directory.GetFileSystemEntries(path);
                for (int i = 0; i < all.Length; i++) all[i] = System.IO.Path.GetFileName(all[i]);
                return all;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public abstract class InputStream
    {
        protected internal System.IO.Stream stream;

        // reads up to buffer.Length bytes; -1 at the end of the stream
        public virtual int read(sbyte[] buffer)
        {
            byte[] b = new byte[buffer.Length];
            int n;
            try { n = stream.Read(b, 0, b.Length); }
            catch (Exception e) { throw JPath.Wrap(e); }
            // A zero-length buffer also gives -1 here, unlike Java, whose read(byte[]) returns 0
            // for an empty buffer.
            if (n <= 0) return -1;
            Buffer.BlockCopy(b, 0, buffer, 0, n);
            return n;
        }

        public virtual void close()
        {
            stream.Dispose();
        }
    }

    public abstract class OutputStream
    {
        protected internal System.IO.Stream stream;

        public virtual void write(sbyte[] buffer, int off, int len)
        {
            byte[] b = new byte[len];
            Buffer.BlockCopy(buffer, off, b, 0, len);
            try { stream.Write(b, 0, len); }
            catch (Exception e) { throw JPath.Wrap(e); }
        }

        public virtual void close()
        {
            try { stream.Dispose(); }
            catch (Exception e) { throw JPath.Wrap(e); }
        }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string name)
        {
            try { stream = new System.IO.FileStream(JPath.Local(name), System.IO.FileMode.Open, System.IO.FileAccess.Read); }
            catch (Exception e) { throw new FileNotFoundException(name + ": " + e.Message, e); }
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name)
        {
            try { stream = new System.IO.FileStream(JPath.Local(name), System.IO.FileMode.Create, System.IO.FileAccess.Write); }
            catch (Exception e) { throw new FileNotFoundException(name + ": " + e.Message, e); }
        }
    }

    public class BufferedInputStream : InputStream
    {
        public BufferedInputStream(InputStream input)
        {
            stream = new System.IO.BufferedStream(input.stream);
        }
    }

    public class BufferedOutputStream : OutputStream
    {
        public BufferedOutputStream(OutputStream output)
        {
            stream = new System.IO.BufferedStream(output.stream);
        }
    }
}

namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public class Vector
    {
        private readonly ArrayList items = new ArrayList();

        public int size()
        {
            return items.Count;
        }

        public void addElement(object o)
        {
            items.Add(o);
        }

        public bool isEmpty()
        {
            return items.Count == 0;
        }

        public void copyInto(object[] array)
        {
            items.CopyTo(array);
        }

        public Enumeration elements()
        {
            return new ListEnumeration(items);
        }

        private class ListEnumeration : Enumeration
        {
            private readonly ArrayList list;
            private int next;

            public ListEnumeration(ArrayList list)
            {
                this.list = list;
            }

            public bool hasMoreElements()
            {
                return next < list.Count;
            }

            public object nextElement()
            {
                // Past the end this stub throws InvalidOperationException, unlike
                // java.util.Vector's enumeration, which throws NoSuchElementException.
                if (next >= list.Count) throw new InvalidOperationException("no more elements");
                return list[next++];
            }
        }
    }
}

namespace java.util.zip
{
    public class ZipException : java.io.IOException
    {
        public ZipException(string message, Exception inner) : base(message, inner) { }
    }

    public interface Checksum
    {
        void update(byte[] b, int off, int len);
        long getValue();
    }

    public class Adler32 : Checksum
    {
        private uint a = 1, b;

        public void update(byte[] buf, int off, int len)
        {
            for (int i = off; i < off + len; i++)
            {
                a = (a + buf[i]) % 65521;
                b = (b + a) % 65521;
            }
        }

        public long getValue()
        {
            return ((long)b << 16) | a;
        }
    }

    // passes the bytes on and keeps a checksum of them
    public class CheckedOutputStream : java.io.OutputStream
    {
        private readonly Checksum cksum;

        public CheckedOutputStream(java.io.OutputStream output, Checksum cksum)
        {
            stream = new ChecksumStream(output.stream, cksum);
            this.cksum = cksum;
        }

        public Checksum getChecksum()
        {
            return cksum;
        }

        private class ChecksumStream : System.IO.Stream
        {
            private readonly System.IO.Stream inner;
            private readonly Checksum sum;
            private long written;

            public ChecksumStream(System.IO.Stream inner, Checksum sum)
            {
                this.inner = inner;
                this.sum = sum;
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return written; } }
            public override long Position { get { return written; } set { throw new NotSupportedException(); } }
            public override void Flush() { inner.Flush(); }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }

            public override void Write(byte[] buffer, int offset, int count)
            {
                sum.update(buffer, offset, count);
                inner.Write(buffer, offset, count);
                written += count;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing) inner.Dispose();
                base.Dispose(disposing);
            }
        }
    }

    public class ZipEntry
    {
        private readonly string name;
        private long time = -1;

        public ZipEntry(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }

        public bool isDirectory()
        {
            return name.EndsWith("/");
        }

        public void setTime(long time)
        {
            this.time = time;
        }

        public long getTime()
        {
            return time;
        }
    }

    public class ZipOutputStream : java.io.OutputStream
    {
        private readonly System.IO.Stream target;
        private ZipArchive archive;
        private string comment = "";
        private CompressionLevel level = CompressionLevel.Optimal;

        public ZipOutputStream(java.io.OutputStream output)
        {
            target = output.stream;
        }

        // 0 stores, anything else compresses
        public void setLevel(int level)
        {
            this.level = level == 0 ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
        }

        // the archive comment is kept here; System.IO.Compression does not write one
        public void setComment(string comment)
        {
            this.comment = comment;
        }

        public void putNextEntry(ZipEntry e)
        {
            try
            {
                closeEntry();
                if (archive == null) archive = new ZipArchive(target, ZipArchiveMode.Create, true);
                // Backslashes in the entry name become '/' here, unlike java.util.zip, which
                // stores the name exactly as given.
                ZipArchiveEntry entry = archive.CreateEntry(e.getName().Replace('\\', '/'), level);
                if (e.getTime() > 0)
                {
                    DateTimeOffset when = DateTimeOffset.FromUnixTimeMilliseconds(e.getTime()).ToLocalTime();
                    if (when.Year >= 1980 && when.Year <= 2107) entry.LastWriteTime = when;
                }
                stream = entry.Open();
            }
            catch (Exception ex) { throw java.io.JPath.Wrap(ex); }
        }

        public void closeEntry()
        {
            if (stream != null) { stream.Dispose(); stream = null; }
        }

        public override void close()
        {
            try
            {
                closeEntry();
                if (archive == null) archive = new ZipArchive(target, ZipArchiveMode.Create, true);
                archive.Dispose();
                target.Dispose();
            }
            catch (Exception ex) { throw java.io.JPath.Wrap(ex); }
        }
    }

    public class ZipInputStream : java.io.InputStream
    {
        private readonly System.IO.Stream source;
        private ZipArchive archive;
        private int next;

        public ZipInputStream(java.io.InputStream input)
        {
            source = input.stream;
        }

        // the next entry, its bytes then read from this stream; null after the last
        public ZipEntry getNextEntry()
        {
            try
            {
                // The archive is opened through its central directory and entries come in that
                // order, unlike Java's ZipInputStream, which reads the local headers one after
                // another as they appear in the stream.
                if (archive == null) archive = new ZipArchive(source, ZipArchiveMode.Read, true);
                if (stream != null) { stream.Dispose(); stream = null; }
                if (next >= archive.Entries.Count) return null;
                ZipArchiveEntry entry = archive.Entries[next++];
                ZipEntry e = new ZipEntry(entry.FullName);
                e.setTime(entry.LastWriteTime.ToUnixTimeMilliseconds());
                stream = entry.Open();
                return e;
            }
            catch (Exception ex) { throw java.io.JPath.Wrap(ex); }
        }

        public override int read(sbyte[] buffer)
        {
            return stream == null ? -1 : base.read(buffer);
        }

        public override void close()
        {
            if (stream != null) stream.Dispose();
            if (archive != null) archive.Dispose();
            source.Dispose();
        }
    }
}
