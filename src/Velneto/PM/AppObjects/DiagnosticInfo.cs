/*
 * Carries four values about a diagnostic application: whether it exists, whether its executable
 * exists, the executable's window name and its path. Nothing here changes them after construction.
 */
using SConfig = System.Configuration;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// To store the information about Diagnostic Application paths.
	/// </summary>
	public class DiagnosticInfo
	{
		private bool diagExists=false;
		private bool diagExeExists=false;
		private string diagExeWindowName="";
		private string diagExePath="";
        /// <summary>
        /// Every field is assigned here, so the initializers above never reach a caller, and null
        /// strings are stored as given.
        /// </summary>
        public DiagnosticInfo(bool DiagExist, bool DiagExeExist, string DiagExeWindowName, string DiagExePath)
		{
			diagExists = DiagExist;
			diagExeExists = DiagExeExist;
			diagExeWindowName = DiagExeWindowName;
			diagExePath=DiagExePath;
		}
		public bool DiagExist
		{
			get
			{
				return diagExists;
			}
		}
		public bool DiagExeExist
		{
			get
			{
				return diagExeExists;
			}
		}
		public string DiagExeWindowName
		{
			get
			{
				return diagExeWindowName;
			}
		}
		public string DiagExePath
		{
			get
			{
				return diagExePath;
			}
		}		
	}
}
