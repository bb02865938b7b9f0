namespace Velneto.RetailPlatform.Device
{
    using System;

    public class CheckForSourcesEventArgs : EventArgs
    {
        public CheckForSourcesEventType _checkForSourcesEventType;
        public int _progress;
        public string _error;
        public int _dNumberOfImages;
        public float ScanWidth = -1f;
        public float ScanHeight = -1f;
        public int ScanResolution = -1;

        public CheckForSourcesEventArgs()
        {
        }

        public enum CheckForSourcesEventType
        {
            CheckForSourcesStart,
            CheckForSourcesProgress,
            CheckForSourcesError,
            CheckForSourcesComplete
        }
    }
}
