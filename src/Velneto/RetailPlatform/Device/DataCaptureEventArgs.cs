/*
 * Carries one data-capture notification: a cookie, the event kind from CaptureEventType, a
 * progress value and an error message, all as public mutable fields.
 */
namespace Velneto.RetailPlatform.Device
{
    using System;

    public class DataCaptureEventArgs : EventArgs
    {
        public int mCaptureCookie;
        public CaptureEventType mCaptureEventType;
        public int mProgress;
        public string mError;

        public enum CaptureEventType
        {
            CaptureStart,
            CaptureProgress,
            CaptureError,
            CaptureComplete,
            WriteFileComplete
        }
    }
}
