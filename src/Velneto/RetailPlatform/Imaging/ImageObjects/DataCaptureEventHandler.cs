/*
 * Event delegate taking a sender and plain EventArgs, returning nothing.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	public delegate void DataCaptureEventHandler(Object sender, System.EventArgs e);
}
