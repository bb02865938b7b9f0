/*
 * Plain field holders for a signal and a command, each located by serial number and bit position;
 * only signals can be copied.
 */
using System;

namespace Velneto.RetailPlatform.SensorDevice
{
    public class SignalInfo : ICloneable
    {
        public string Name;
        public string SerialNumber;
        public int BitPosition;
        public bool Valid;

        public object Clone()
        {
            // A shallow copy suffices because every field is a value type or an immutable string.
            return this.MemberwiseClone();
        }
    }

    public class CommandInfo
    {
        public string Name;
        public string SerialNumber;
        public int BitPosition;
        public bool OnValue;
        public bool OffValue;
        public string PortNumber;
    }
}
