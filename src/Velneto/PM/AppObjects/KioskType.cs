/// <summary>
/// Used to specify the Kiosk type.
/// 
/// This is now depricated because it combines 2 ideas (kiosk type and multihead status).
/// It should now be divided into 2 enums: (KioskType and MultiHeadStatus).

/// 07/01/2004 - added MULTIHOST
/// </summary>
namespace Velneto.PM.AppObjects
{
	public sealed class KioskType
	{
		// i'm leaving this here for backward compatibility, but it is now depricated.
		// the Windows EdgeUI setup doesn't install SlotBroker or KCM, 
		// it only uses MultiheadHelper and MultiheadHelper is used by all 3 software classes - Single, Host and Satellite

		public const string KIOSK_SINGLE = "Single"; // single kiosk, no multihead 
		public const string KIOSK_HOST = "Host";    // single kiosk, multihead w/o DPS
		public const string KIOSK_SATELLITE = "Satellite"; // kiosk is part of a multihead configuration
		public const string KIOSK_MULTIHOST = "MultiHost"; // kiosk is multihead and DPS
        //this is resolved in the editing station start up app. it's not saved in the ini.

		//do not allow construction
		private KioskType() {}
	}
}
