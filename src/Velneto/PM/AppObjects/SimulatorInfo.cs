/*
 * Records whether a simulator exists and the window names of its log and terminal executables; the
 * values are fixed at construction.
 */
using SConfig = System.Configuration;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// To store the information about Simulator Application paths.
	/// </summary>
	public class SimulatorInfo
	{
		private bool simExists=false;
		private string terminalExeWindowName="";
		private string logExeWindowName="";

		/// <summary>
		/// The log window name comes before the terminal window name here, the reverse of the field
		/// order, so callers must pass them in this order.
		/// </summary>
		public SimulatorInfo(bool SimExist, string LogExeWindowName, string TerminalExeWindowName)
		{
			simExists = SimExist;
			terminalExeWindowName = TerminalExeWindowName;
			logExeWindowName = LogExeWindowName;
		}
        public bool SimExist
		{
			get
			{
				return simExists;
			}
		}

		public string TerminalExeWindowName
		{
			get
			{
				return terminalExeWindowName;
			}
		}
		public string LogExeWindowName
		{
			get
			{
				return logExeWindowName;
			}
		}		
	}
}
