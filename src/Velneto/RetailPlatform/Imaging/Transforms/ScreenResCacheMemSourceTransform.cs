/*
 * Tracks how many kilobytes of screen-res cache each instance holds. Process-wide current and peak
 * totals live in static fields shared by every instance. NewCache records the instance's new size
 * and applies only the difference, and Dispose returns whatever the instance still holds. Each
 * change updates the totals under one static lock and logs them.
 */
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Summary description for ScreenResCacheMemSourceTransform.
	/// </summary>
	public class ScreenResCacheMemSourceTransform : Transform
	{
		int mMyKBytes;

        public ScreenResCacheMemSourceTransform (object xform, int precedence, string [] inColorSpaces, string outColorSpace) 
			: base (xform, precedence, inColorSpaces, outColorSpace)
		{
		}

        protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			DumpKBytes();
		}

		static object mLock = new object();
		static int mPeakKBytesAllocated = 0;
		static int mCurrKBytesAllocated = 0;
		static LoggingHelper mLog = null;

		public void NewCache(int kbytes)
		{
			// For example, moving from 100 to 150 KB adds 50 to the total, and a later NewCache(0)
			// subtracts 150.
			int delta = kbytes - mMyKBytes;
			mMyKBytes = kbytes;
			if (delta != 0)
			{
				TrackKBytes(delta);
			}
		}

		private void DumpKBytes()
		{
			if (mMyKBytes > 0)
			{
				int delta = (-mMyKBytes);
				mMyKBytes = 0;
				TrackKBytes(delta);
			}
		}

		private void TrackKBytes(int delta)
		{
			try
			{
				lock(mLock)
				{
					mCurrKBytesAllocated += delta;
					if (mCurrKBytesAllocated > mPeakKBytesAllocated)
					{
						mPeakKBytesAllocated = mCurrKBytesAllocated;
					}
					if (mLog == null)
					{
						mLog = new LoggingHelper("ScreenResCache");
					}
					mLog.LogInfo("\nCurrent KBytes = {0}\nPeak KBytes = {1}", mCurrKBytesAllocated, mPeakKBytesAllocated);
				}
			}
			catch
			{
			}

		}
	}
}
