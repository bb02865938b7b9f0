/*
 * Holds whether a setup executable exists, its window name and its path, all set once by the
 * constructor and read through get-only properties.
 */
using SConfig = System.Configuration;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// To store the information about VELNETO Screen Savings application path and window name.
	/// </summary>
	public class SetupExeInfo
	{
		private bool _setupExeExists=false;
		private string _setupExeWindowName="";
		private string _setupExePath="";
        
		/// <summary>
		/// Arguments are stored without checks, so null or empty strings pass straight through to
		/// the properties.
		/// </summary>
		public SetupExeInfo(bool SetupExeExists, string SetupExeWindowName,string SetupExePath)
		{
			_setupExeExists = SetupExeExists;
			_setupExeWindowName = SetupExeWindowName;
			_setupExePath = SetupExePath;
		}
		
		public bool SetupExeExists
		{
			get
			{
				return _setupExeExists;
			}
		}
		public string SetupExeWindowName
		{
			get
			{
				return _setupExeWindowName;
			}
		}
		public string SetupExePath
		{
			get
			{
				return _setupExePath;
			}
		}		
        
	}
}
