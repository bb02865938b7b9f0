/*
 * Finds a camera print-order file on a capture device's drive and turns its job entries into a
 * table that maps each image path to a print count. PrintOrderExists must run first: it searches
 * the MISC folder of the device's current drive and stores the path of the match in DPOFFileName,
 * which GetPrintOrder then parses. Parsing walks each [JOB] section and keeps jobs whose print
 * type is standard. It returns null when a job lacks an image source or any step throws.
 */
using System;
using System.Collections;

using System.IO;
using System.Windows.Forms;

using Velneto.RetailPlatform.Device;


namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Summary description for DPOFSupport.
	/// </summary>
	public class DPOFSupport : IDPOFSupport
	{
		const string OrderFile = "AUTPRINT.MRK";
		const string OrderDir = @":\MISC";
		const string FileFilter = "*.MRK";

		const string DPOFJob  = "[JOB]";
		const string DPOFType = "PRT TYP";
		const string DPOFTypeStd = "STD";
		const string DPOFQty  = "PRT QTY";
		const string DPOFName  = "IMG SRC";

		const int BuffSize = 65536;

		/// <summary>
		/// Set only when PrintOrderExists finds a match; a later call that finds nothing leaves the
		/// earlier path in place.
		/// </summary>
		string DPOFFileName;
	
		public bool PrintOrderExists(Velneto.RetailPlatform.Device.IFileCaptureDevice theFileSystemInput)
		{
			bool bExists=false;
			string theOrderDir;
			string[] Ordersfiles;

			theOrderDir = theFileSystemInput.CurrentDrive + OrderDir;
			if (Directory.Exists(theOrderDir)) 
			{
				Ordersfiles = Directory.GetFiles(theOrderDir, FileFilter);
				foreach (string filepath in Ordersfiles) 
				{
					// Both sides are uppercased, so the match ignores case.
					if (filepath.ToUpper().EndsWith(OrderFile.ToUpper()))   //both file names should be uppercase
					{
						bExists = true;
						DPOFFileName = filepath;
						break;
					}
				}
			}
		
			if(bExists)
			{
				return true;
			}
			return false;

		}
	
		public Hashtable GetPrintOrder()
		{ 
			Hashtable order = null;
			if(DPOFFileName != null)
				order = ParseDPOF(DPOFFileName);
			return order;
		}
		private Hashtable ParseDPOF(string theName)
		{
			char[] buff = new char[BuffSize];
			Hashtable orderList = null;
			string theLine;
			string theQty;
			string theFileName;

			int thePosBegin, thePosEnd, thePosTemp;

			// The first two characters of the order path, such as "E:", are prefixed to every
			// image path read from the file.
			string drive = theName.Substring(0,2); 

			try
			{
				FileInfo fInfo = new FileInfo(theName);
				using (StreamReader inStream = fInfo.OpenText())
				{
					// A single read, so text past 65536 characters is ignored; unused buffer slots
					// stay '\0' and still become part of theLine.
					inStream.Read(buff,0,BuffSize);
				}

				theLine = new string(buff);

				thePosBegin = theLine.IndexOf(DPOFJob);
				while (thePosBegin != -1)
				{
					thePosEnd = theLine.IndexOf(DPOFJob,thePosBegin + DPOFJob.Length);
					// A job ends at the next [JOB] marker or, for the last job, at the end of the
					// buffer.
					if(thePosEnd == -1)
						thePosEnd = buff.Length;

					thePosBegin = theLine.IndexOf(DPOFType, thePosBegin);
					if (thePosBegin != -1)
					{ 
						int theTypeStart = thePosBegin + DPOFType.Length;
						// Only the six characters after PRT TYP are checked, so " = STD" matches.
						string theType = theLine.Substring(theTypeStart, Math.Min(6, theLine.Length - theTypeStart));
						int istd = theType.IndexOf(DPOFTypeStd);
						if (istd != -1)
						{
							thePosTemp = theLine.IndexOf(DPOFQty, thePosBegin);
							if ((thePosTemp != -1 ) && (thePosTemp < thePosEnd))
							{
								theQty = GetQuantityString(theLine.Substring(thePosTemp + DPOFQty.Length));
								thePosBegin = thePosTemp;
							}
							else
							{
								// A job with no quantity of its own prints one copy.
								theQty="001";
							}
					
							thePosBegin = theLine.IndexOf(DPOFName, thePosBegin);                    
							if ((thePosBegin == -1) || 
								(thePosBegin > thePosEnd))
							{
								orderList = null;
								break;
							}
							// theLine becomes the text after IMG SRC, so later searches run on
							// this remainder.
							theLine = StripEquals(theLine.Substring(thePosBegin + DPOFName.Length));
							theFileName = theLine.Substring(3);   
							thePosBegin = theFileName.IndexOf("\"");
							// Throws when no closing quote exists; the catch then turns the whole
							// result into null.
							theFileName = theFileName.Substring(0, thePosBegin);
							theFileName = drive + theFileName;
							// For example, "E:" plus "/DCIM/IMG1.JPG" gives "E:\DCIM\IMG1.JPG".
							theFileName = theFileName.Replace('/', '\\');
						
							if (orderList == null) 
							{
								orderList = new Hashtable();
							}
							short  theQuant = 0;
							// An empty quantity string throws here, and so does a duplicate image
							// on the next line; either one nulls the entire order.
							theQuant = Convert.ToInt16(theQty);
							orderList.Add(theFileName, theQuant); 
						}
					} 
					if (thePosBegin != -1)
					{
						thePosBegin = theLine.IndexOf(DPOFJob, thePosBegin);
					}
				}
			}
			catch(Exception)
			{
				orderList = null;
			}
			return orderList;
		}

		private string StripEquals(string origTxt)
		{
			int i = 0;
			int origLength = origTxt.Length;
			//Get rid of the equal sign and any spaces
			for(i=0;i<origLength;i++)
			{
				if ((origTxt[i] != '=') && (origTxt[i] != ' '))
					break;
			}
			string modTxt = origTxt.Substring(i);
			return modTxt.Trim();
		}

		/// <summary>
		/// Keeps only the leading digits, so " = 002\r\n" yields "002".
		/// </summary>
		private string GetQuantityString(string origTxt)
		{
			string theQty = StripEquals(origTxt);
			int i,j;
			for (i=0, j=theQty.Length; i<j; i++) 
					if (!Char.IsDigit(theQty,i)) 
						break;
			theQty = theQty.Substring(0,i);
			return theQty;
		}
	}
}
