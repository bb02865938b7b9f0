using System;
using System.Drawing;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Media
{
	public class BitmapAccessor : TextAccessor
	{
        private static Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger = new Logging.LoggingHelper("BitmapAccessor");


		/// <summary>
		/// open database, same as base class, but also checks localization of database.
		/// </summary>
		/// <param name="databaseName"></param>
		public override void OpenDataBase(string databaseName)
		{
			base.OpenDataBase(databaseName);
			m_localizingContent = (m_isOpen && (CountLanguageColumns() > 1));
		}

		private int CountLanguageColumns()
		{
			string[] columns = GetTableColumnNames("Messages");
			int langCount = 0;
			for(int i = 0; i < columns.Length; i++)
			{
				if(!(columns[i].Equals("Order") || columns[i].Equals("Message Description")))
					langCount++;
			}
			return langCount;
		}
		/// <summary>
		/// Instantiates a new bitmap, from the path in the database.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public Bitmap MakeBitmap (string key, string language)
		{
			string filename;
			if (m_localizingContent)
			{
				// get filename in localized language
				filename = this[key, language];

				// if not available, try english
				if (filename == null)
					filename = this[key, "English - US"];
			}
			else
			{
				// if not localizing, just return English path
				filename = this[key, "English - US"];
			}

			if (filename == null)
				return MakeInvalidBitmap(key);

			return MakeBitmapFromFile(filename, key);
		}

		/// <summary>
		/// Instantiates a new bitmap, from a physical file, qualified to standard filesystem.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		internal static Bitmap MakeBitmapFromFile(string fname, string key)
		{
			if(fname==null || fname.Equals(""))
			{
				return MakeInvalidBitmap(key);
			}
 
			string filename = null;
			try
			{
				filename = PathAccessor.Qualify(fname);
				return new Bitmap(filename);
			}

			catch(Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "filename="+filename + " error="+e.ToString());
				return MakeInvalidBitmap(key);
			}
		}

		/// <summary>
		/// Creates a bitmap which can be displayed when the requested bitmap is not present on disk.
		/// </summary>
		/// <returns>A bitmap which displays a white background with a red X.</returns>
		public static Bitmap MakeInvalidBitmap(string key)
		{
            m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "Bitmap missing: "+key);

			// Display an Invalid picture on the screen.
			Bitmap invalid = new Bitmap(50,50);
			Graphics graphics = Graphics.FromImage(invalid);
			System.Drawing.Brush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);

			graphics.FillRectangle(solidBrush, 0, 0, 50, 50);   
			solidBrush.Dispose();
			Pen myPen = new Pen(Color.Red, 10);
			graphics.DrawEllipse(myPen, 5,5,40,40);
			graphics.DrawLine(myPen, 10,10,40,40);
			graphics.Dispose();
			myPen.Dispose();
			return invalid;
		}

		/// <summary>
		/// Checks whether a bitmap is present in the system.
		/// </summary>
		/// <param name="key">The bitmap key</param>
		/// <param name="language">Selected Language</param>
		/// <returns>True, if the bitmap can be read from the URI identified in the database. False otherwise.</returns>
		public bool IsValidBitmap(string key, string language)
		{
			string filename;
			if (m_localizingContent)
			{
				// get filename in localized language
				filename = this[key, language];

				// if not available, try english
				if (filename == null)
					filename = this[key, "English - US"];
			}
			else
			{
				// if not localizing, just return English path
				filename = this[key, "English - US"];
			}

			if (filename == null)
			{
				return false;
			}

			string actualFilename = null;
			actualFilename = PathAccessor.Qualify(filename);
 
			FileInfo f = new FileInfo(actualFilename);
			
			if (f.Exists)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
