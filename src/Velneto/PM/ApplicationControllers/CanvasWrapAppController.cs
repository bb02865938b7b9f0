/*
 * Defines a controller whose behavior is entirely inherited from ApplicationControllerBase; it
 * overrides nothing.
 */
using System;

using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class CanvasWrapAppController : ApplicationControllerBase
    {
        public CanvasWrapAppController()
            : base()
        {
        }
    }
}
