using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// Finds a print on the scanner's platen in a prescan: the prescan is 8-bit RGB, pixel interleaved, one row
	/// after the other (as the memory sink renders it). A pixel is white (cover or empty platen) when each of its
	/// channels is at least the white threshold; a row or column belongs to the print when more of its pixels than
	/// the noise threshold are not white. The print is the rectangle of those rows and columns. When more of the
	/// platen than the allowed percentage is not white (the cover is open), no print is found (an empty rectangle).
	/// </summary>
	public class AutoLocate : IDisposable
	{
		public const int NOISE_THRESHOLD_DEFAULT = 4;
		public const int MAX_NON_WHITE_PIXELS_PERCENT_DEFAULT = 95;
		private const int _CHANNELS = 3;

		private IntPtr _image;
		private Rectangle _bounds;
		private int _whiteThreshold = 200;
		private int _noiseThreshold = NOISE_THRESHOLD_DEFAULT;
		private int _maxNonWhitePixelsPercent = MAX_NON_WHITE_PIXELS_PERCENT_DEFAULT;
		private bool _detailedLogging;
		private static ILoggingHelper _log;

		public AutoLocate(IntPtr image, Rectangle bounds)
		{
			_image = image;
			_bounds = bounds;
		}

		private static ILoggingHelper Log
		{
			get
			{
				if (null == _log)
					_log = new LoggingHelper("PrintScannerAutoLocate");
				return _log;
			}
		}

		public void SetWhiteThreshold(int whiteThreshold)
		{
			_whiteThreshold = whiteThreshold;
		}

		public void SetNoiseThreshold(int noiseThreshold)
		{
			_noiseThreshold = noiseThreshold;
		}

		public void SetMaxNonWhitePixelsPercent(int percent)
		{
			_maxNonWhitePixelsPercent = percent;
		}

		public void SetDetailedLogging(bool detailedLogging)
		{
			_detailedLogging = detailedLogging;
		}

		public Rectangle detectScanImage()
		{
			if (IntPtr.Zero == _image || 0 >= _bounds.Width || 0 >= _bounds.Height)
				return Rectangle.Empty;

			int width = _bounds.Width, height = _bounds.Height, stride = width * _CHANNELS;
			int[] rowCounts = new int[height];
			int[] columnCounts = new int[width];
			long nonWhite = 0;
			byte[] row = new byte[stride];

			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(new IntPtr(_image.ToInt64() + (long)y * stride), row, 0, stride);
				for (int x = 0; x < width; x++)
				{
					int i = x * _CHANNELS;
					if (row[i] < _whiteThreshold || row[i + 1] < _whiteThreshold || row[i + 2] < _whiteThreshold)
					{
						rowCounts[y]++;
						columnCounts[x]++;
						nonWhite++;
					}
				}
			}

			long percent = nonWhite * 100 / ((long)width * height);
			if (percent > _maxNonWhitePixelsPercent)
			{
				Log.LogWarn("detectScanImage - {0}% of the platen is not white (at most {1}% allowed); no print located.", percent, _maxNonWhitePixelsPercent);
				return Rectangle.Empty;
			}

			int top = First(rowCounts), bottom = Last(rowCounts), left = First(columnCounts), right = Last(columnCounts);
			Rectangle print = (0 > top || 0 > left) ? Rectangle.Empty : new Rectangle(_bounds.X + left, _bounds.Y + top, right - left + 1, bottom - top + 1);

			if (_detailedLogging)
				Log.LogDebug("detectScanImage - {0} of {1} pixels not white (threshold {2}, noise {3}); print at {4}.", nonWhite, (long)width * height, _whiteThreshold, _noiseThreshold, print);

			return print;
		}

		private int First(int[] counts)
		{
			for (int i = 0; i < counts.Length; i++)
			{
				if (counts[i] > _noiseThreshold)
					return i;
			}
			return -1;
		}

		private int Last(int[] counts)
		{
			for (int i = counts.Length - 1; i >= 0; i--)
			{
				if (counts[i] > _noiseThreshold)
					return i;
			}
			return -1;
		}

		public void Dispose()
		{
			_image = IntPtr.Zero;
		}
	}
}
