/*
 * Declares callback signatures for media waits, scan progress, thumbnails and image transfer;
 * there is no logic here, only the parameter shapes that subscribers must match.
 */
using System;
using System.Drawing;

namespace Velneto.PM.Views.Instructions
{
    public delegate void MediaNotAvailable_Handler(string tag);

    public delegate void ScanProgressEventHandler(object sender, EventArgs e);

    public delegate void ThumbNailReadyHandler(int index, Image img, bool navigate);

    public delegate void WaitForMediaAvailableBegin_Handler();

    public delegate void WaitForMediaAvailableEnd_Handler();

    public delegate void image_ErrorHandler(int index);

    /// <summary>
    /// Progress arrives as raw done and total counts, so any percentage is left to the subscriber.
    /// </summary>
    public delegate void image_IncomingHandler(string ObjectName, int done, int total);

    public delegate void image_ReceivedHandler(int index, Image img);
}
