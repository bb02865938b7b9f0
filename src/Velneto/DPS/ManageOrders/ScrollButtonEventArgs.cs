/*
 * Carries one scroll-direction flag as event data, which can be set in the constructor or changed
 * later through the property.
 */
using System;

namespace Velneto.DPS.ManageOrders
{
    public class ScrollButtonEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as true, so the parameterless constructor means scroll right.
        /// </summary>
        private bool _bScrollRight = true;
        public ScrollButtonEventArgs() { }
        public ScrollButtonEventArgs(bool bScrollRight) 
        {
            _bScrollRight = bScrollRight;
        }
        public bool ScrollRight
        {
            get { return _bScrollRight; }
            set { _bScrollRight = value; }
        }
    }
}
