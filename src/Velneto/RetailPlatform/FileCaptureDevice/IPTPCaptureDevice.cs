/*
 * Declares the contract for a picture-transfer capture device. It exposes read-only status and
 * count queries, a date lookup by image index, two writable connection flags, and a completion
 * event paired with a void method.
 */
using System;

using PortableDeviceApiLib;        // PortableDeviceApiLib.dll
using PortableDeviceTypesLib;      // PortableDeviceTypesLib.dll

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Config;
using USBMONITORLib;

using WIA;
using Velneto.RetailPlatform.CustomerProject;
using System.Net.NetworkInformation;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
public interface IPTPCaptureDevice
    {
        string PTPDeviceName {
            get;
        }

        /// <summary>
        /// Both availability queries must be supplied, each returning a different enum of
        /// availability codes.
        /// </summary>
        ThumbDriveAvailabilityCode IsDeviceConnected
        {
            get;
        }
        PTPDeviceAvailabilityCode IsDeviceConnected2
        {
            get;
        }
        bool PTPDeviceDetected
        {
            get;
        }
        int DeviceImageCount
        {
            get;
        }
        /// <summary>
        /// Unlike the other counts and status queries, this count also has a setter, so callers can
        /// change it as well as read it.
        /// </summary>
        int MostRecentTransferCount{
            get;
            set;
        }
        bool InitPTPDevice
        {
            get;
        }

        DateTime GetXMostRecentImageDate (int imageIndex);
        bool iOS();
        /// <summary>
        /// Both this flag and Connected are writable, so keeping the two consistent depends on
        /// implementers and callers.
        /// </summary>
        bool ConnectionInProgress
        {
            get;
            set;
        }

        bool Connected
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing in the interface makes FinishedPTPConnection raise this event; that link is up
        /// to each implementation.
        /// </summary>
        event EventHandler FinishedConnection;
        void FinishedPTPConnection();
    }
}
