/*
 * Carries one capture progress notification: its kind, fixed at construction, and a settable
 * progress amount. The controller fills in the amount only for progress events.
 */
using System;

namespace Velneto.PM.Views.Preview
{
	public class CaptureProgressEventArgs : EventArgs
	{
		 /// <summary>
		 /// The last three names are aliases with the same values as CaptureProgress and
		 /// CaptureComplete, so a switch or equality test treats either spelling as the same event.
		 /// </summary>
		 public enum CaptureProgressEventType
		{
			CaptureStarted,
			CaptureProgress,
			CaptureError,
			CaptureComplete,
			// the spellings of the capture progress screens
			Progress = CaptureProgress, ProgressUpdate = CaptureProgress, ProgressComplete = CaptureComplete
		};

		#region Class properties
		private CaptureProgressEventType  mEventType  = CaptureProgressEventType.CaptureProgress;
		public CaptureProgressEventType  EventType
		{
			get
			{
				return  this.mEventType;
			}
		}

		private int	 mProgress;  // current progress amount
		public int	 ProgressAmount
		{
			get
			{
				return  mProgress;
			}
			set
			{
				mProgress  = value;
			}
		}
		#endregion

		public CaptureProgressEventArgs(CaptureProgressEventType eventType)
		{
			this.mEventType  = eventType;
		}
	}
}
