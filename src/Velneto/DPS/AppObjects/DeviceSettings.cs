/*
 * Holds a destination string and two finish flags, set only through the three-argument constructor
 * and exposed read-only; the parameterless constructor leaves the destination empty and both flags
 * false.
 */
namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Class that holds the settings of the chosen device.
	/// </summary>
	/// 
	public class DeviceSettings
	{
		private bool _bGlossy;
		private bool _bSatin;
		private string _strDestination = "";
		
		
		public DeviceSettings()
		{}

		public DeviceSettings (string strDestination, bool bGlossy, bool bSatin)
		{
			_strDestination = strDestination;
			_bGlossy = bGlossy;
			_bSatin = bSatin;
		}		
		
		public string Destination
		{
			get{return _strDestination; }
		}

		public bool GlossyFinish
		{
			get{return _bGlossy; }
		}

		public bool SatinFinish
		{
			get{return _bSatin; }
		}
	}
}
