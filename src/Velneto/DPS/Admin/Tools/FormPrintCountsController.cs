using System;
using System.Collections.Generic;
using Velneto.DPS.SupportHelpers;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// Form Controller for print counts page
	/// </summary>
	internal class FormPrintCountsController : KioskFormController, FormPrintCounts.IController
	{
		public FormPrintCountsController(Navigator navigator) : base(navigator)
		{}

		#region Public Methods
		#region FormPrintCounts.IController methods
		/// <summary>
		/// Method called when entering the form. Used to initialize state.
		/// </summary>
		public void EnteringForm()
		{
			try
			{
				//Create the print counts helper
				_printCountsHelper = new PrintCountsHelper();
				//Load the list of print sizes to display
				ReadDataFile();
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Read only access to the number of print counts to display
		/// </summary>
		public int NumPrintCounts
		{
			get
			{
				int nNumPrintCounts = 0;
				try
				{
					nNumPrintCounts = _lstPrintSizes.Count;
				}
				catch(Exception e)
				{
					_log.LogErr("Exception occured while getting the number of print sizes to display. {0}", e.ToString());
					nNumPrintCounts = 0;
				}
				return nNumPrintCounts;
			}
		}

		/// <summary>
		/// Method used to get the print count for a given print size
		/// </summary>
		/// <param name="nIndex">Index into the array of print sizes</param>
		/// <returns>Number of prints for the print size.</returns>
		public int GetPrintCount(int nIndex)
		{
			int nPrintCount = 0;
			try
			{
				nPrintCount = _lstPrintSizes[nIndex].PrintCount;
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while getting the print count for a print size. {0}", e.ToString());
				nPrintCount = 0;
			}
			return nPrintCount;
		}

		/// <summary>
		/// Returns the UI Database key for the print size (in inches)
		/// </summary>
		/// <param name="nIndex">Index into the array of print sizes</param>
		/// <returns>UI Database key (inches format) for the print size</returns>
		public string GetLabelKey(int nIndex)
		{
			string strKey = "";
			try
			{
				strKey = _lstPrintSizes[nIndex].UIDatabaseKey;
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while getting the UI Database key for a print size. {0}", e.ToString());
				strKey = "";
			}
			return strKey;
		}

		/// <summary>
		/// Read only accessor to get the total print count
		/// </summary>
		public int TotalPrintCount
		{
			get
			{
				int nTotalPrintCount = 0;
				try
				{
					//Iterate through all of the print sizes
					for(int nIndex = 0; nIndex < _printCountsHelper.NumPrintSizes; nIndex++)
					{
						//Add up the total print count
						nTotalPrintCount += _lstPrintSizes[nIndex].PrintCount;
					}
				}
				catch(Exception e)
				{
					_log.LogErr("Exception occurred while adding the total print count. {0}", e.ToString());
					nTotalPrintCount = 0;
				}
				return nTotalPrintCount;
			}
		}
		#endregion
		#endregion

		#region Private Methods
		/// <summary>
		/// Private method to read in the print counts data file
		/// </summary>
		private void ReadDataFile()
		{
			try
			{
				//Allocate the structure to hold the print size information
				_lstPrintSizes = new List<PrintSizeInfo>();
				//Iterate through all of the print sizes in the print counts data file
				for(int nIndex = 0; nIndex < _printCountsHelper.NumPrintSizes; nIndex++)
				{
					//Get the print size
					_printCountsHelper.GetPrintSize(nIndex, out double dDim1, out double dDim2);
					//Get the number of prints
					int nPrintCount = _printCountsHelper.GetPrintCount(nIndex);
					//Get the UI key
					string strKey = _printCountsHelper.GetUIKey(nIndex);
					//Add to the list
					_lstPrintSizes.Add(new PrintSizeInfo(dDim1, dDim2, nPrintCount, strKey));
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while reading in the print counts data file. {0}", e.ToString());
			}
		}
		#endregion
		
		#region Private Member data
		private PrintCountsHelper _printCountsHelper;
		private List<PrintSizeInfo> _lstPrintSizes;
		private LoggingHelper _log = new LoggingHelper("FormPrintCounts");
		#endregion
	}
	
	/// <summary>
	/// Object to hold the information for a print count/size
	/// </summary>
	public class PrintSizeInfo
	{
		#region Public Interface
		/// <summary>
		/// Default Constructor
		/// </summary>
		public PrintSizeInfo()
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dDim1">Dimension1, in inches</param>
		/// <param name="dDim2">Dimension2, in inches</param>
		/// <param name="nPrintCount">Number of prints</param>
		/// <param name="strUIKey">UI database key string, inches</param>
		public PrintSizeInfo(double dDim1, double dDim2, int nPrintCount, string strUIKey)
		{
			_dDim1 = dDim1;
			_dDim2 = dDim2;
			_nPrintCount = nPrintCount;
			_strUIKey = strUIKey;
		}
		
		/// <summary>
		/// Read only access to the first print dimension
		/// </summary>
		public double Dimension1
		{
			get {return _dDim1;}
		}

		/// <summary>
		/// Read only access to the second print dimension
		/// </summary>
		public double Dimension2
		{
			get {return _dDim2;}
		}

		/// <summary>
		/// Read only access to the number of prints
		/// </summary>
		public int PrintCount
		{
			get {return _nPrintCount;}
		}

		/// <summary>
		/// Read only access to the UI database key
		/// </summary>
		public string UIDatabaseKey
		{
			get {return _strUIKey;}
		}
		#endregion

		#region Member Data
		private double _dDim1;
		private double _dDim2;
		private int _nPrintCount;
		private string _strUIKey = "";
		#endregion
	}
}
