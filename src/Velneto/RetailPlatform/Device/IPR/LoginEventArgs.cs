/*
 * Event data for LoginEnd, with a success flag that stays false unless it is set.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public class LoginEventArgs : EventArgs
    {
        public Boolean IsSuccess { get; set; }
    }
}
