/*
 * Contract that takes alarm raise and clear notices and four order-state flags, and refreshes the
 * status lights on request.
 */
using System.Collections.Generic;
using ALARMOBJECTSLib;

namespace Velneto.PM.AppObjects
{
	public interface IStatusLightHelper
	{
		void NotifyOfRaisedAlarm(IEpxAlarm alarmObj);
		void NotifyOfAlarmCleared(IEpxAlarm alarmObj);
		bool NetworkOrdersExist { get; set; }
		bool PreviewedOrderExists { get; set; }
		bool ActiveOrdersExist { get; set; }
		bool HeldOrdersExist { get; set; }

		void UpdateStatusLights();
		List<string> GetRaisedAlarmCodes();
	}
}
