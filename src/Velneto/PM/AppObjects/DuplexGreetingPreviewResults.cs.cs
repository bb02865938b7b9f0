/*
 * Carries a rendered duplex greeting preview image to event handlers.
 */
namespace Velneto.PM.AppObjects
{
    using System;
    using System.Drawing;

    // --------------------------------------------------------------------- //
    // ------------------ DuplexGreetingPreviewResults Class --------------- //
    // --------------------------------------------------------------------- //
    public class DuplexGreetingPreviewResults : EventArgs
    {
        /// <summary>
        /// Public field set by whoever raises the event.
        /// </summary>
        public Image Image;
    }
}
