/*
 * Turns objects into byte arrays and back through a memory stream and a new binary formatter on
 * each call; neither method throws, since a failure is logged, when a log was given, and answered
 * with null.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Serializes [Serializable] object graphs with the binary formatter (e.g. to keep an archived object in its
    /// archive item); a failure is logged and answered with null.
    /// </summary>
    public class Serializer : ISerializer
    {
        private readonly LoggingHelper mLog;

        public Serializer(LoggingHelper log)
        {
            mLog = log;
        }

        public byte[] Serialize(object obj)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, obj);
                    // ToArray copies the written bytes, so the array stays valid after the stream
                    // is disposed.
                    return stream.ToArray();
                }
            }
            catch (Exception e)
            {
                // The log may be null; then the failure is only answered with null.
                if (mLog != null)
                    mLog.LogErr("Serializer.Serialize failed for {0}: {1}", obj, e.ToString());
                return null;
            }
        }

        public object Deserialize(byte[] bytes)
        {
            // Null or empty input gives null at once, without logging.
            if (bytes == null || bytes.Length == 0)
                return null;
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    return new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                if (mLog != null)
                    mLog.LogErr("Serializer.Deserialize failed: {0}", e.ToString());
                return null;
            }
        }
    }
}
