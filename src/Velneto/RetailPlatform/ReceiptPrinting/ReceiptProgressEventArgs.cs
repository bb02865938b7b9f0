using System;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>How the printing of a receipt goes: what happened (EventType) and at which page of how many.</summary>
    public class ReceiptProgressEventArgs : EventArgs
    {
        private ProgressEventType _eventType;
        private int _currentPage;
        private int _pageCount;

        public ReceiptProgressEventArgs(ProgressEventType eventType, int currentPage, int pageCount)
        {
            _eventType = eventType;
            _currentPage = currentPage;
            _pageCount = pageCount;
        }

        public ProgressEventType EventType
        {
            get { return _eventType; }
        }

        public int CurrentPage
        {
            get { return _currentPage; }
        }

        public int PageCount
        {
            get { return _pageCount; }
        }
    }
}
